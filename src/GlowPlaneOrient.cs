/*
 * Each frame, turns the object to face the assigned camera, or the main one, and colors its first
 * child from the squared distance.
 */
using UnityEngine;

public class GlowPlaneOrient : MonoBehaviour
{
	public Camera m_Camera;

	void Start()
	{
		if(!m_Camera)
		{
			m_Camera = Camera.main;
		}
	}
	
	void Update()
	{		
		transform.rotation = Quaternion.LookRotation(-m_Camera.transform.forward,m_Camera.transform.up);
		
		float Dist = (m_Camera.transform.position - transform.position).sqrMagnitude;
		transform.GetChild(0).renderer.material.color = new Color(0f, 0f, 0f, (Dist*.000f));
	}
}
