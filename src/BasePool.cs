/*
 * Keeps a fixed set of items created up front, with a master list of all of them split between an
 * unused list and a used list. GetInstance moves the front unused item to used, and ToUnused or
 * AllToUnused move items back.
 */
using UnityEngine;
using System.Collections;

public class BasePoolItem
{
	public int m_unique_id;
};

public class BasePool<T> where T : BasePoolItem, new()
{
	public	ArrayList m_InstanceArray 	  = new ArrayList();	
	public	ArrayList m_InstanceArray_Unused = new ArrayList();
	public	ArrayList m_InstanceArray_Used = new ArrayList();

	private void Start(){}
	private void Update(){}	
	
	public void Init(int nMax)
	{
		T t;
		int i;
		
		for( i=0; i<nMax; i++ )
		{
			t = new T();							
			
			m_InstanceArray					.Add(t);	
			m_InstanceArray_Unused		.Add(t);

			t.m_unique_id = i;
		}
		
	}

	public T GetInstance()
	{
		T t;
		int nCount = m_InstanceArray_Unused.Count;
		if( nCount > 0 )
		{
			int index = 0;
			
			t = (T)m_InstanceArray_Unused[index];				
			m_InstanceArray_Unused	.RemoveAt(index);
			m_InstanceArray_Used	.Add(t);				
							
			return t;
		}
		
		// The pool never grows: once no unused item is left, this returns null.
		return null;		
	}	
	
	/// <summary>
	/// Callers must hand back only items taken from this pool, each only once, since the unused
	/// list does not check for repeats.
	/// </summary>
	public void ToUnused( T t )
	{
		if( t != null )
		{
			m_InstanceArray_Used.Remove( t );
			m_InstanceArray_Unused.Add(t);
		}
		
		return;
	}
	
	public void AllToUnused()
	{
		foreach( T tmp in m_InstanceArray_Used )
		{
			m_InstanceArray_Unused.Add( tmp );
		}
			
		m_InstanceArray_Used.Clear();
		
		return;
	}
	
	/// <summary>
	/// Empties both lists and removes, from the end of the master list, as many items as were
	/// unused at the time of the call.
	/// </summary>
	public void Release()
	{	
		int nCount = m_InstanceArray_Unused.Count;

		m_InstanceArray_Unused.Clear();
		m_InstanceArray_Used  .Clear();
		
		T t;
		int i;
		for( i=0; i<nCount; i++ )	
		{
			int nIndex = m_InstanceArray.Count-1;			
			t = (T)m_InstanceArray[nIndex];
			m_InstanceArray.RemoveAt( nIndex );
		}
		
		return;
	}
};
