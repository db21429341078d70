using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays sound effects by name through one audio source.
/// </summary>
public class AudioProducer2D : GenericSingletonMonoBehaviour<AudioProducer2D>
{
    [SerializeField] private AudioSource sfxAudioSource;
    [SerializeField] private AudioClip[] sfxClips;

    public void PlaySfx(string sfxName)
    {
        sfxAudioSource.PlayOneShot(Array.Find(sfxClips, clip => clip.name == sfxName));
    }

    public void PlaySfxDelayed(string sfxName, float delay)
    {
        StartCoroutine(PlaySfxDelayedCoroutine(sfxName, delay));
    }

    /// <summary>
    /// While off, nothing plays.
    /// </summary>
    public void SetSfxOn(bool isSfxOn)
    {
        sfxAudioSource.mute = !isSfxOn;
    }

    private IEnumerator PlaySfxDelayedCoroutine(string sfxName, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySfx(sfxName);
    }
}
