using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of sounds keyed by T, each with its own AudioSource under goRoot. A sound's level is its
/// own volume times the group volume. Fades are not modelled: a sound stops at once.
/// </summary>
public class TSoundManager<T>
{
    protected class Sound
    {
        public AudioSource source;
        public float volume;
        public bool loop;
    }

    public GameObject goRoot { get; private set; }
    protected Dictionary<T, Sound> sounds;
    private float groupVolume = 1f;

    public bool Initialize(GameObject root, IEqualityComparer<T> comparer)
    {
        if (root == null)
            return false;
        goRoot = root;
        sounds = new Dictionary<T, Sound>(comparer);
        return true;
    }

    public void Destroy()
    {
        if (sounds != null)
            sounds.Clear();
    }

    public void Add(T type, AudioClip clip, float volume, bool loop)
    {
        GameObject go = new GameObject(type.ToString());
        go.transform.SetParent(goRoot.transform, false);
        Sound sound = new Sound { source = go.AddComponent<AudioSource>(), volume = volume, loop = loop };
        sound.source.playOnAwake = false;
        sound.source.clip = clip;
        sound.source.volume = volume * groupVolume;
        sounds[type] = sound;
    }

    public void ApplyClip(T type, AudioClip clip)
    {
        Sound sound;
        if (sounds.TryGetValue(type, out sound))
            sound.source.clip = clip;
    }

    public bool IsPlaying(T type)
    {
        Sound sound;
        return sounds != null && sounds.TryGetValue(type, out sound) && sound.source.isPlaying;
    }

    public void SetVolume(float volume)
    {
        groupVolume = volume;
        foreach (Sound sound in sounds.Values)
            sound.source.volume = sound.volume * groupVolume;
    }

    /// <summary>A one-shot plays once even if the sound loops.</summary>
    public void Play(T type, bool bOneShot = false, float delay = 0f, float fadeTime = 0f)
    {
        Sound sound;
        if (!sounds.TryGetValue(type, out sound) || sound.source.clip == null)
            return;
        sound.source.loop = !bOneShot && sound.loop;
        sound.source.PlayDelayed(delay);
    }

    public void Stop(T type, float fadeTime = 0f)
    {
        Sound sound;
        if (sounds.TryGetValue(type, out sound))
            sound.source.Stop();
    }

    /// <summary>Cuts off everything that is playing.</summary>
    public void Break()
    {
        StopAll();
    }

    public void StopAll()
    {
        foreach (Sound sound in sounds.Values)
            sound.source.Stop();
    }

    public void Pause()
    {
        foreach (Sound sound in sounds.Values)
            if (sound.source.isPlaying)
                sound.source.Pause();
    }

    public void UnPause()
    {
        foreach (Sound sound in sounds.Values)
            sound.source.UnPause();
    }
}
