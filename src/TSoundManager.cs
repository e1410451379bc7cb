/*
 * Keeps one AudioSource per sound key T, each on its own child GameObject under the root given to
 * Initialize, and plays, stops, pauses and sets volume on them by key. Initialize must succeed
 * before Add, and the other methods skip their sources while it has not. Add creates the child and
 * source the first time a key is used; later calls change only clip, loop and volume. Each source
 * plays at its registered volume times the master volume.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 소리 종류 T마다 AudioSource 하나를 root 밑에 두고 재생/정지/볼륨을 다룬다.
/// 등록 볼륨(Add의 volume)에 전체 볼륨(SetVolume)을 곱해 재생한다.
/// </summary>
public class TSoundManager<T>
{
    protected class Sound
    {
        public AudioSource source;
        /// <summary>
        /// Volume given to Add, kept apart from the master so SetVolume can rescale without losing
        /// it; e.g. 0.5 with a master of 0.4 plays at 0.2.
        /// </summary>
        public float volume;
        /// <summary>
        /// Set by each Play call, so Break stops only sources whose last Play was one-shot.
        /// </summary>
        public bool bOneShot;
        /// <summary>
        /// Marks the sources that Pause stopped, so UnPause resumes only those and not ones stopped
        /// earlier.
        /// </summary>
        public bool bPaused;
    }

    public GameObject goRoot { get; private set; }
    protected Dictionary<T, Sound> sounds;
    float masterVolume = 1f;

    public bool Initialize(GameObject root, IEqualityComparer<T> comparer)
    {
        if (null == root) return false;
        goRoot = root;
        // The comparer decides which T values share one entry; a failed Initialize leaves sounds
        // null.
        sounds = new Dictionary<T, Sound>(comparer);
        return true;
    }

    /// <summary>같은 종류를 다시 넣으면 클립/볼륨만 바꾼다. clip이 null이면 나중에 채울 빈 자리.</summary>
    public void Add(T type, AudioClip clip, float volume, bool loop)
    {
        Sound sound;
        if (!sounds.TryGetValue(type, out sound))
        {
            GameObject go = new GameObject(type.ToString());
            go.transform.SetParent(goRoot.transform);
            sound = new Sound { source = go.AddComponent<AudioSource>() };
            sound.source.playOnAwake = false;
            sounds.Add(type, sound);
        }
        // A null clip is kept as is; Play skips such an entry until ApplyClip fills it.
        sound.source.clip = clip;
        sound.source.loop = loop;
        sound.volume = volume;
        sound.source.volume = volume * masterVolume;
    }

    /// <summary>등록된 자리의 클립만 바꾼다.</summary>
    public void ApplyClip(T type, AudioClip clip)
    {
        AudioSource source = GetSource(type);
        if (null != source) source.clip = clip;
    }

    protected AudioSource GetSource(T type)
    {
        Sound sound;
        return null != sounds && sounds.TryGetValue(type, out sound) ? sound.source : null;
    }

    public bool IsPlaying(T type)
    {
        AudioSource source = GetSource(type);
        return null != source && source.isPlaying;
    }

    public void Play(T type, bool bOneShot = false, float fadeTime = 0f, float delay = 0f)
    {
        Sound sound;
        if (null == sounds || !sounds.TryGetValue(type, out sound) || null == sound.source.clip) return;
        sound.bOneShot = bOneShot;
        sound.source.volume = sound.volume * masterVolume;
        if (0f < delay) sound.source.PlayDelayed(delay);
        else sound.source.Play();
    }

    public void Stop(T type, float fadeTime = 0f)
    {
        AudioSource source = GetSource(type);
        if (null != source) source.Stop();
    }

    public void StopAll(float fadeTime = 0f)
    {
        if (null == sounds) return;
        foreach (Sound sound in sounds.Values) sound.source.Stop();
    }

    /// <summary>한 번 재생(bOneShot)으로 울리고 있는 소리만 끊는다.</summary>
    public void Break()
    {
        if (null == sounds) return;
        foreach (Sound sound in sounds.Values)
            if (sound.bOneShot) sound.source.Stop();
    }

    public void Pause()
    {
        if (null == sounds) return;
        foreach (Sound sound in sounds.Values)
            if (sound.source.isPlaying) { sound.source.Pause(); sound.bPaused = true; }
    }

    public void UnPause()
    {
        if (null == sounds) return;
        foreach (Sound sound in sounds.Values)
            if (sound.bPaused) { sound.source.UnPause(); sound.bPaused = false; }
    }

    public void SetVolume(float volume)
    {
        masterVolume = volume;
        if (null == sounds) return;
        foreach (Sound sound in sounds.Values) sound.source.volume = sound.volume * masterVolume;
    }

    public void Destroy()
    {
        if (null == sounds) return;
        // Destroys the children Add created; goRoot stays set and sounds is emptied rather than
        // nulled, so Add can register again.
        foreach (Sound sound in sounds.Values)
            if (null != sound.source) Object.Destroy(sound.source.gameObject);
        sounds.Clear();
    }
}
