/*
 * Holds one table of rows keyed by ID, filled from a Unity text resource.
 */
using UnityEngine;
using System.Collections;

public class SData_Array<T> where T: SData_BaseData,new()
{
	private Hashtable m_HashTable = new Hashtable();
	
	public SData_Array ()
	{
		/* Empty */
	}
	
	public SData_Array (string filename)
	{
		LoadTxt(filename);
	}

	public int Init ()
	{
		return 1;
	}

	// 读取技能效果配置表
	
	public int LoadTxt (string filepath)
	{
		TextAsset binAsset = Resources.Load (filepath, typeof(TextAsset)) as TextAsset;
		string[] strlines = binAsset.text.Split ('\r');
		
		m_HashTable.Clear();

		for (int index=1 ; index < strlines.Length ; index ++)
		{
			T i = new T();
			int iRec = i.InputData(strlines [index]);
			if(iRec > 0)
			{
				m_HashTable.Add(i.nID, i);
			}
		}
		return 1;
	}

	// 取某项技能效果
	public T GetHashItem(int idex)
	{
		// A missing ID gives null.
		return (T)m_HashTable[idex];
	}
		
		public int GetItemNum()
		{
			return m_HashTable.Count;
		}
		
};
