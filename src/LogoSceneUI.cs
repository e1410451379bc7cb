/*
 * Plays logo videos one after another into a RawImage, then calls onNextScene. Init sets the
 * camera to clear to black and starts playback. Each loopPointReached event advances to the next
 * clip until the list runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
/// <summary>
/// 
/// </summary>
public class LogoSceneUI : UIManager
{
    public Action onNextScene;

    [SerializeField]
    public VideoPlayer videoPlayer;
    [SerializeField]
    public VideoClip[] clips;
    [SerializeField]
    RawImage imageLogo;    

    RenderTexture renderTexture;

    List<VideoClip> listClip = null;
    int playIndex = 0;

    #region Override
    public override void Init()
    {
        NewBases(1);

        base.Init();
        uiCamera.clearFlags = CameraClearFlags.Color;
        uiCamera.backgroundColor = Color.black;

        SetActiveAll(false);

        Initialize();
    }

    public override void Clear()
    {
        uiCamera.clearFlags = CameraClearFlags.Depth;
        // listClip is created in Initialize, so Clear must come after Init.
        listClip.Clear();

        base.Clear();
    }
    #endregion // Override

    bool Initialize()
    {
        playIndex = 0;

        listClip = new List<VideoClip>();
        // Requires clips to hold at least two entries; only the first two are played.
        listClip.Add(clips[0]);
        listClip.Add(clips[1]);        

        {
            float volumeValue = 1.0f;
            videoPlayer.SetDirectAudioVolume(0, volumeValue);
            videoPlayer.loopPointReached += EndReached;

            // The video renders into a 1280x720 texture that imageLogo displays.
            renderTexture = new RenderTexture(1280, 720, 100);
            imageLogo.texture = renderTexture;
            videoPlayer.targetTexture = renderTexture;

            // Starts the first clip by hand; later clips are started by loopPointReached.
            EndReached(videoPlayer);
        }

        return true;
    }

    void EndReached(VideoPlayer vp)
    {
        // Trace: playIndex 0 plays clip 0 and becomes 1. The end of that clip plays clip 1 and
        // makes it 2. The next end finds 2 not below 2 and calls onNextScene.
        if(playIndex < listClip.Count)
        {
            vp.clip = listClip[playIndex];
            vp.Play();
            ++playIndex;
        }
        else if (onNextScene != null)
        {
            onNextScene();
        }
    }
}
