// Replacement for NGUI written for this project: the NGUITools helpers the game calls.
using UnityEngine;

/// <summary>
/// PlaySound restarts the listener's source with the new clip, unlike NGUI's PlayOneShot, which
/// lets clips overlap.
/// </summary>
public static class NGUITools
{
    public static AudioSource PlaySound(AudioClip clip)
    {
        if (clip == null) return null;
        AudioListener listener = Object.FindObjectOfType<AudioListener>();
        if (listener == null) return null;
        AudioSource source = listener.GetComponent<AudioSource>();
        if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        return source;
    }

    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }
}
