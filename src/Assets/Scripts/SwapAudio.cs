using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects by name
/// </summary>
public class SwapAudio : Singleton<SwapAudio>
{
    public AudioClip[] mA_Music;
    public AudioClip[] mA_Effects;

    Dictionary<string, AudioSource> mD_Sources;

    protected SwapAudio() { }

    /// <summary>
    /// One audio source for each clip; a second call changes nothing
    /// </summary>
    public void Initialize()
    {
        if (mD_Sources != null)
            return;

        mD_Sources = new Dictionary<string, AudioSource>();
        foreach (AudioClip clip in mA_Music)
            AddSource(clip);
        foreach (AudioClip clip in mA_Effects)
            AddSource(clip);
    }

    void AddSource(AudioClip clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        mD_Sources.Add(clip.name, source);
    }

    /// <summary>
    /// Volume from 0 to 100
    /// </summary>
    public void SetMusicVolume(float volume)
    {
        SetVolume(mA_Music, volume);
    }

    public void SetFXVolume(float volume)
    {
        SetVolume(mA_Effects, volume);
    }

    void SetVolume(AudioClip[] clips, float volume)
    {
        foreach (AudioClip clip in clips)
            mD_Sources[clip.name].volume = volume / 100f;
    }

    public void Play(string name)
    {
        Play(name, false);
    }

    public void Play(string name, bool loop)
    {
        mD_Sources[name].loop = loop;
        mD_Sources[name].Play();
    }

    public void Stop(string name)
    {
        mD_Sources[name].Stop();
    }

    /// <summary>
    /// Plays the clip again unless it is playing
    /// </summary>
    public void Resume(string name)
    {
        if (!mD_Sources[name].isPlaying)
            mD_Sources[name].Play();
    }
}
