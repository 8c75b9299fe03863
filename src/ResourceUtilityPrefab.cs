using UnityEngine;

/// <summary>
/// A mount point that creates a model prefab by its ID as its child.
/// </summary>
public class ResourceUtilityPrefab : MonoBehaviour
{
	public int m_prefabID;

	/// <summary>
	/// The model of m_prefabID (set on the asset, or by the owning panel's Awake) is made when the
	/// mount point wakes.
	/// </summary>
	void Awake()
	{
		if (m_prefabID != 0 && base.transform.childCount == 0)
		{
			Clone(0);
		}
	}

	/// <summary>
	/// Creates the prefab of id (0: m_prefabID) under this object and returns it.
	/// </summary>
	public GameObject Clone(int id)
	{
		if (id == 0)
		{
			id = m_prefabID;
		}
		GameObject prefab = Resources.Load<GameObject>(string.Format("Prefab/Avatar/{0}", id));
		GameObject ob = Object.Instantiate(prefab) as GameObject;
		ob.transform.parent = base.transform;
		ob.transform.localPosition = Vector3.zero;
		ob.transform.localRotation = Quaternion.identity;
		ob.transform.localScale = Vector3.one;
		SetChildrenLayer(ob.transform, base.gameObject.layer);
		// Hero models are 1001..1005 (1006..1010 their gold looks): the first model made for a hero
		// is kept as that hero's initial model, whose weapon effects the avatar screen switches.
		int slot = (id - 1001) % 5;
		if (id > 1000 && id <= 1010 && SingletonBehaviour<DataPool>.Instance != null && !SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[slot])
		{
			SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[slot] = ob;
		}
		return ob;
	}

	public static void SetChildrenLayer(Transform parent, int layer)
	{
		parent.gameObject.layer = layer;
		for (int i = 0; i < parent.childCount; i++)
		{
			SetChildrenLayer(parent.GetChild(i), layer);
		}
	}
}
