/*
 * In Awake, caches one material per shared-material slot of the assigned renderer, read through
 * its materials property, and exposes them through materials; with no renderer assigned, nothing
 * is cached and materials stays null.
 */
using UnityEngine;

public class UI_MutilMaterialController : MonoBehaviour
{
	/// <summary>
	/// 需要使用多个材质球的对象
	/// </summary>
	[SerializeField]
	private Renderer m_renderer;
	private Material[] m_materials;

	[SerializeField]
	private bool m_createNewInstance = true;

	public Material[] materials
	{
		get{ return m_materials; }
	}

	private void Awake()
	{
		if(null == m_renderer)
		{
			return;
		}

		m_materials = new Material[m_renderer.sharedMaterials.Length];
		for(int iter = 0; iter < m_materials.Length; iter++)
		{
			if (m_createNewInstance)
			{
				m_renderer.materials[iter] = new Material(m_renderer.sharedMaterials[iter]);
			}
			m_materials[iter]=m_renderer.materials[iter];
		}
	}
}
