using UnityEngine;

/// <summary>
/// One animation event as AnimatorEventMgr reports it: the event code (its category is the code
/// divided by 1,000,000), three parameters, the camera shock id, whether the effect follows the
/// character, one integer parameter, the sound id and the effect (a ParticleSystem or a
/// ParticlePool).
/// </summary>
public class EventValue
{
	public	int		m_id;
	public	float	m_para0;
	public	float	m_para1;
	public	float	m_para2;
	public	int		m_cameraShockID;
	public	int		m_iParticleBindingFlag;
	public	int		m_int;
	public	int		m_iSoundID;
	public	object	m_pUsedParticle;

	// Spawned-object and trail values of the event tables; this game's tables leave them 0.
	public	float	m_ObjectShengcunTime;
	public	float	m_ObjectJianju;
	public	float	m_ObjectBirthX;
	public	float	m_ObjectBirthY;
	public	float	m_ObjectBirthRadius;
	public	float	m_ObjectBirthTime;
	public	int		m_trailRenderType;
	public	float	m_trailColorScale;
}
