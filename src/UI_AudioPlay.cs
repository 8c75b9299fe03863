/*
 * Plays the assigned AudioSource on request unless AudioManager.muteVoice is set or no source is
 * assigned.
 */
using UnityEngine;

public class UI_AudioPlay : MonoBehaviour 
{
    public AudioSource m_source;

    void Reset()
    {
        m_source = GetComponent<AudioSource>();
    }

    public void PlayAudio()
    {
        if (false == AudioManager.muteVoice && null != m_source)
        {
            m_source.Play();
        }
    }
}
