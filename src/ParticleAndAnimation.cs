/*
 * Starts every ParticleSystem and Animation under this object either looping or once, with Start
 * choosing once; both modes also run from the inspector context menu.
 */
using UnityEngine;

public class ParticleAndAnimation : MonoBehaviour {

	void Start () {
		
		PlayOnce ();

	}

	[ContextMenu("Play Loop")]
	public void PlayLoop(){

		// Passing true also collects components on inactive children.
		ParticleSystem[] m_particles = GetComponentsInChildren<ParticleSystem>( true );
		
		foreach (ParticleSystem m_par in m_particles) {
			
			m_par.loop = true;
			m_par.Play();
			
		}
		
		Animation[] m_animations = GetComponentsInChildren<Animation>( true );
		
		foreach (Animation m_anim in m_animations) {
			
			// Wrap mode is set before Play so the default clip starts with it.
			m_anim.wrapMode = WrapMode.Loop;
			m_anim.Play();
			
		}
		
	}

	[ContextMenu("Play Once")]
	public void PlayOnce(){
		
		ParticleSystem[] m_particles = GetComponentsInChildren<ParticleSystem>( true );
		
		foreach (ParticleSystem m_par in m_particles) {
			
			m_par.loop = false;
			m_par.Play();
			
		}
		
		Animation[] m_animations = GetComponentsInChildren<Animation>( true );
		
		foreach (Animation m_anim in m_animations) {
			
			m_anim.wrapMode = WrapMode.Once;
			m_anim.Play();
			
		}
		
	}
	
}
