using UnityEngine;

/// <summary>
/// One row of an animation event table: the event fires when the named state of the base layer
/// passes m_FrameSec (normalized time); its values are reported as an EventValue.
/// </summary>
public class AnimatorEventData : EventValue
{
	public	int		m_iID;
	public	string	m_StateName;
	public	int		m_StateNameHashID;
	public	float	m_FrameSec;
	public	float	m_fEndTime;
	public	int		m_iAnimationEndFlag;
}
