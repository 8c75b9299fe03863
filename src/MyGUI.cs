/*
 * Builds a dynamic mesh of camera-facing quads on the object named MyGUIObj. Start takes right and
 * up vectors from the object named MainCamera and seeds six vertices. Each Update then places 500
 * quads at random points in a 5-unit cube and writes both the vertex and the triangle arrays back
 * to the mesh.
 */
using UnityEngine;

public class MyGUI : MonoBehaviour
{
	private Transform m_CameraTransform;
	
	private Mesh m_Mesh;
	private Vector3 m_WidthVector = new Vector3();
	
	
	private Vector3 m_HightVector = new Vector3();
	private Vector3 m_ZDepth = new Vector3();
	
	private int m_iResolution = 6;
	
	/// <summary>
	/// 4000 vertex slots and 6000 triangle indices match two triangles per four-vertex quad, for up
	/// to 1000 quads.
	/// </summary>
	private Vector3[] m_VertexPos = new Vector3[4000];
	private int[] m_iTriangles = new int[4000 * 2/4*3];
	
	private int m_iDotUsedArraySize = 1000;
	
	private Vector3 m_ArrayPos = new Vector3();
	
	// Use this for initialization
	void Start ()
	{
		m_CameraTransform = GameObject.Find("MainCamera").transform;
		
		// Differences of transformed points give the camera's right, up and forward axes in world
		// space, including its scale.
		Vector3 v_Orgin = m_CameraTransform.TransformPoint(0, 0, 0);
		Vector3 v_WidthAxis = m_CameraTransform.TransformPoint(1, 0, 0);
		Vector3 v_HightAxis = m_CameraTransform.TransformPoint(0, 1, 0);
		Vector3 v_ZDepthAxis = m_CameraTransform.TransformPoint(0, 0, 1);
		
		m_WidthVector = v_WidthAxis - v_Orgin;
		m_HightVector = v_HightAxis - v_Orgin;
		m_ZDepth = v_ZDepthAxis - v_Orgin;
		
		
		MeshFilter lv_mf1 = (MeshFilter)GameObject.Find("MyGUIObj").GetComponent(typeof(MeshFilter));
		m_Mesh = lv_mf1.mesh;
		
		int lStride = m_iResolution -2;
		
		
		for (int i=0;i<  1000; i++)
		{
			m_VertexPos[i] = new Vector3(0, 0, 0);
		}
		m_VertexPos[0] = new Vector3(126, 8, 150);
		m_VertexPos[1] = m_VertexPos[0]+m_HightVector * 1;
		m_VertexPos[2] = m_VertexPos[0]+m_WidthVector * 1;
		m_VertexPos[3] = m_VertexPos[0]+m_WidthVector * 1+m_HightVector * 1;
		
		m_VertexPos[4] = m_VertexPos[0]+m_WidthVector * 2;
		m_VertexPos[5] = m_VertexPos[0]+m_WidthVector * 2+m_HightVector * 1;
		
		
		
		m_Mesh.vertices = m_VertexPos;
		
		int i5 = 0 ;
		// Two passes write one quad over vertices 0 to 3: triangle (0,1,2) and, with the winding
		// reversed on the odd pass, (3,2,1).
		for (int i = i5, lJ = 2; i < lJ; i++)
		{
			for (int k = 0; k < 3; k++)
			{
				if (i%2 == 0)
				{
					m_iTriangles[3 * i + k] = i + k;
				}
				else
				{
					m_iTriangles[3 * i + k] = i + 2 - k;
				}
			}
		}
		
		
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}
	
	// Update is called once per frame
	void Update()
	{
		m_VertexPos[0] = new Vector3(126, 8 + Time.time * 0.1f, 150);
		m_VertexPos[1] = m_VertexPos[0] + m_HightVector * 1;
		m_VertexPos[2] = m_VertexPos[0] + m_WidthVector * 1;
		m_VertexPos[3] = m_VertexPos[0] + m_WidthVector * 1 + m_HightVector * 1;
		
		m_VertexPos[4] = m_VertexPos[0] + m_WidthVector * 2;
		m_VertexPos[5] = m_VertexPos[0] + m_WidthVector * 2 + m_HightVector * 1;
		
		// Steps four vertices at a time up to index 1999, giving 500 quads, each with corners at a
		// random base, base plus up, base plus right and base plus both.
		for (int i = 0; i < m_iDotUsedArraySize * 2; i += 4)
		{
			m_ArrayPos.x = 126 + Random.value * 5;
			m_ArrayPos.y = 8 + Random.value * 5;
			m_ArrayPos.z = 150 + Random.value * 5;
			
			m_VertexPos[i] = m_ArrayPos;
			
			m_VertexPos[i + 1] = m_ArrayPos + m_HightVector * 1;
			m_VertexPos[i + 2] = m_ArrayPos + m_WidthVector * 1;
			m_VertexPos[i + 3] = m_ArrayPos + m_WidthVector * 1 + m_HightVector * 1;
		}
		
		int lTriangleDataIndex = 0;
		
		// Indexes the same 500 quads as triangles (v,v+1,v+2) and (v+3,v+2,v+1); entries from 3000
		// on stay zero, which gives zero-area triangles on vertex 0.
		for (int i5 = 0; i5 < m_iDotUsedArraySize/2; i5++)
		{
			int lVertPos = i5*4;
			m_iTriangles[i5*6] = lVertPos;
			m_iTriangles[i5 * 6 + 1] = lVertPos + 1;
			m_iTriangles[i5 * 6 + 2] = lVertPos + 2;
			
			m_iTriangles[i5 * 6 + 3] = lVertPos + 3;
			m_iTriangles[i5 * 6 + 4] = lVertPos + 2;
			m_iTriangles[i5 * 6 + 5] = lVertPos + 1;
		}
		
		m_Mesh.vertices = m_VertexPos;
		m_Mesh.triangles = m_iTriangles;
	}
}
