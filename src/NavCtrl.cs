/*
 * Every frame, sets this object's NavMeshAgent destination to the position of the scene object
 * named "Sphere".
 */
using UnityEngine;

public class NavCtrl : MonoBehaviour
{
	public NavMeshAgent m_nav;

	public Transform m_obj;

	private void Start()
	{
		m_nav = GetComponent<NavMeshAgent>();
		m_obj = GameObject.Find("Sphere").transform;
	}

	private void Update()
	{
		m_nav.destination = m_obj.transform.position;
	}
}
