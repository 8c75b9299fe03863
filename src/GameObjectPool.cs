using UnityEngine;
using System.Collections;
using SystemČlist = System.Collections.ArrayList;

/// <summary>
/// Pool of pre-created instances; every instance is in All and in exactly one of Unused or Used.
/// </summary>
public class GameObjectPool{
	
	
	public GameObject m_Prefab; // The prefab we wish to clone
	public SystemČlist m_InstanceArray_All = new SystemČlist();// An array to hold the cloned instances, I dont like using lists. 
	public SystemČlist m_InstanceArray_Unused = new SystemČlist();
	public SystemČlist m_InstanceArray_Used = new SystemČlist();

	void Start () {
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Creates a_Count inactive clones of one prefab; with a null prefab nothing is created and
	/// GetInstance will return null.
	/// </summary>
	public void Init(GameObject a_Prefab, int a_Count)
	{
		m_Prefab = a_Prefab;
		if(m_Prefab)
		{
			GameObject lv_Object;
			for(int i = 0 ; i < a_Count ; i++)
			{
				lv_Object  = (GameObject)GameObject.Instantiate(m_Prefab);
				lv_Object.active = false;
				m_InstanceArray_All.Add(lv_Object);
				m_InstanceArray_Unused.Add(lv_Object);
			}
		}
	}
	
	/// <summary>
	/// Cycles through the first a_PrefabCount prefabs, e.g. 3 prefabs and a_Count 7 give
	/// 0,1,2,0,1,2,0; only the first prefab is checked for null.
	/// </summary>
	public void Init(GameObject[] a_Prefab, int a_PrefabCount, int a_Count)
	{
		m_Prefab = a_Prefab[0];
		if(m_Prefab)
		{
			GameObject lv_Object;
			int j = 0;
			for(int i=0; i<a_Count; i++)
			{
				j = i%a_PrefabCount;
				lv_Object  = (GameObject)GameObject.Instantiate(a_Prefab[j]);
				lv_Object.active = false;
				m_InstanceArray_All.Add(lv_Object);
				m_InstanceArray_Unused.Add(lv_Object);
			}
		}
	}
	
	
	// Grabs the first in the list, decreases list size. 
	// Add the instance to the used list, set it to active, and returns it. Upto the calling party to positon the instance correctly.
	public GameObject GetInstance(){
		GameObject lv_Object;
		int numOfElements = m_InstanceArray_Unused.Count;
		if(numOfElements>0)
		{
			int count = 0;
			lv_Object = (GameObject)m_InstanceArray_Unused[count];	
			m_InstanceArray_Unused.RemoveAt(count);

			m_InstanceArray_Used.Add(lv_Object);
			lv_Object.active = true;
			return lv_Object;
		}
				
		return null;
	}
	
	// Call this to move a new instance to a given position and rotation, will return the GameObject so that it can be manipulated further
	public GameObject PutObject(Vector3 APos, Quaternion ARot)
	{
		GameObject lv_Object = GetInstance();
		
		if(lv_Object)
		{
			lv_Object.transform.position = APos;
			lv_Object.transform.rotation = ARot;
		}
		return lv_Object;
	}
	
	public GameObject PutObject(Vector3 APos, Quaternion ARot, Vector3 AScale)
	{
		GameObject lv_Object = GetInstance();
		
		if(lv_Object)
		{
			lv_Object.transform.position = APos;
			lv_Object.transform.rotation = ARot;
			lv_Object.transform.localScale = AScale;
		}
		return lv_Object;
	}

	// Call this to move a new instance to match the position and rotation of a transform node, will return the GameObject so that it can be manipulated further
	public GameObject PutObject(Transform ATargetTransform)
	{
		GameObject lv_Object = GetInstance();
		
		if(lv_Object)
		{
			lv_Object.transform.position = ATargetTransform.position;
			lv_Object.transform.rotation = ATargetTransform.rotation;
		}
		return lv_Object;
	}
	
	/// <summary>
	/// The object is moved to Unused even if it was not in Used, so returning one twice adds it to
	/// Unused twice.
	/// </summary>
	public void ToUnused(GameObject a_GO){
		if(a_GO!=null)
		{
			m_InstanceArray_Used.Remove(a_GO);
			m_InstanceArray_Unused.Add(a_GO);
			a_GO.active = false;
		}
	}
	
	public void AllToUnused(){
		// Safe to iterate here because only Unused is changed inside the loop; Used is cleared
		// afterwards.
		foreach(GameObject lv_GO in m_InstanceArray_Used)
		{
			m_InstanceArray_Unused.Add(lv_GO);
			lv_GO.active = false;
		}
		m_InstanceArray_Used.Clear();
		
	}
	
	/// <summary>
	/// Destroys as many objects as were unused, taken from the end of All, not necessarily the same
	/// objects.
	/// </summary>
	public void Release()
	{
		int lv_Count = m_InstanceArray_Unused.Count;
		m_InstanceArray_Unused.Clear();
		m_InstanceArray_Used.Clear();
		
		int lv_Index = 0;
		GameObject lv_GO;
		for(int i=0; i<lv_Count; i++)
		{
			lv_Index = m_InstanceArray_All.Count - 1;
			lv_GO = (GameObject)m_InstanceArray_All[lv_Index];
			m_InstanceArray_All.RemoveAt(lv_Index);
			
			GameObject.Destroy(lv_GO);
		}
	}

}
