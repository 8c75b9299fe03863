using UnityEngine;

/// <summary>
/// One of the two state slots AnimatorEventMgr tracks: the state hash, the time reached in it and
/// whether it matched the current (1) or the next (2) state on the last update (0: neither).
/// </summary>
public class AnimatorEventState
{
	public	int		m_StateHashID;
	public	float	m_CurrentFrameSec;
	public	int		m_bEvent;

	public AnimatorEventState(int stateHashID, float currentFrameSec)
	{
		m_StateHashID = stateHashID;
		m_CurrentFrameSec = currentFrameSec;
	}
}
