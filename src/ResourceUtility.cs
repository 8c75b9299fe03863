using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads prefabs from Resources by name and hands out new copies of them; the loaded prefabs
/// are kept so each is read once.
/// </summary>
public class ResourceUtility
{
	private static ResourceUtility m_instance;

	public static ResourceUtility Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new ResourceUtility();
			}
			return m_instance;
		}
	}

	public static ResourceUtility inst
	{
		get { return Instance; }
	}

	private Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// Clears the kept prefabs, so the next requests read them again.
	/// </summary>
	public void Init()
	{
		m_prefabs.Clear();
	}

	/// <summary>
	/// A new copy of the named prefab, or null when there is none.
	/// </summary>
	public GameObject GetGameObject(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}

		GameObject prefab;
		if (!m_prefabs.TryGetValue(name, out prefab) || prefab == null)
		{
			prefab = Resources.Load<GameObject>(name);
			if (prefab == null)
			{
				return null;
			}
			m_prefabs[name] = prefab;
		}

		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.name = prefab.name;
		return go;
	}
}
