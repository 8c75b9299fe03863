/*
 * Forwards a UI OnClick message to AudioManager, playing sound m_id as a normal clip for Button
 * triggers or as avatar voice for AvatarHead triggers; None plays nothing.
 */
using UnityEngine;

public class UI_AudioTrigger : MonoBehaviour 
{
	public int m_id;
	public TriggerType m_type = TriggerType.Button;
	public enum TriggerType
	{
		None,
		Button,
		AvatarHead,
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	public void Play()
	{
		AudioManager.Play( m_id );
	}

	public void PlayAvatarVoice()
	{
		AudioManager.PlayAvatarVoice( m_id );
	}

	void OnClick()
	{
		if( m_type == TriggerType.Button )
		{
			Play();
		}
		else if( m_type == TriggerType.AvatarHead )
		{
			PlayAvatarVoice();
		}
	}
}
