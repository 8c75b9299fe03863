using UnityEngine;

/// <summary>
/// A mount point that creates a model prefab by its ID as its child.
/// </summary>
public class ResourceUtilityPrefab : MonoBehaviour
{
	public int m_prefabID;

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
