/*
 * Patch screen widget with a phase label and two progress bars. Each property forwards to its
 * PatchProgressUI, so callers set values and visibility without touching the Unity components.
 * Only the bar values can be read back.
 */
using Gong.Platform;
using Manage;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
/// <summary>
/// 게임 로딩 UI
/// </summary>
public class PatchStateUI : MonoBehaviour
{
    // 다운로드 단계.
    [SerializeField]
    Text text_DownLoadPhase;
    /// <summary>
    /// 전체 현황.
    /// </summary>
    [SerializeField]
    PatchProgressUI progress_Top;
    /// <summary>
    /// 다운로드 진행 상태.
    /// </summary>
    [SerializeField]
    PatchProgressUI progress_Bottom;

    // ------------------------------------------------------------------------
    // public
    // ------------------------------------------------------------------------
    // 다운로드 단계 텍스트.
    public string downLoadPhase
    {
        set
        {
            UIUtil.SetText(text_DownLoadPhase, value);
        }
    }


    // 상단 UI.
    public bool topActive
    {
        // Unity creates the serializable PatchProgressUI fields itself, so these forwards need no
        // null checks.
        set { progress_Top.SetActive(value); }
    }

    public float topValue
    {
        set { progress_Top.value = value; }
        get { return progress_Top.value; }
    }

    public string topText
    {
        set { progress_Top.text = value; }
    }

    // 하단 UI.
    public bool bottomActive
    {
        set { progress_Bottom.SetActive(value); }
    }

    public float bottomValue
    {
        // The value is passed to the slider as it is, and the slider clamps it to its own range.
        set { progress_Bottom.value = value; }
        get { return progress_Bottom.value; }
    }

    public string bottomText
    {
        set { progress_Bottom.text = value; }
    }
}
