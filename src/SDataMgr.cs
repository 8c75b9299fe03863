/*
 * Loads the static data tables once into one shared instance and hands them back by table
 * position. Init builds an SData_Array for each text resource and appends it to arrSdata, so a
 * table's list position is its load order. The getters cast arrSdata[(int)index] back to the typed
 * array and can look up a row by its ID.
 */
using UnityEngine;
using System.Collections;

public class SDataMgrItemDesc
{
	public int nType;			// 类型, 对应下表的键值
	public string name;
	
	public SDataMgrItemDesc()
	{
		/* Empty */
	}
	
};

public class SDataMgr
{
	private static SDataMgr mInstance = null;
	public ArrayList arrSdata = new ArrayList();
	
	public SDataMgr ()
	{
		/* Empty */
	}

	static SDataMgr ()
	{
		/* Empty */
	}

	public static SDataMgr CreateInstance ()
	{
		if (mInstance == null) {
			mInstance = new SDataMgr ();
			mInstance.Init ();
		}
		
		return mInstance;
	}

	public static SDataMgr GetInstance ()
	{
		if (mInstance == null) {
			CreateInstance ();
		}
		
		return mInstance;
	}

	public int Init ()
	{
		// The order of these Add calls fixes each table's position, and that position must agree
		// with the SDataTableEnum value used to fetch it.
		SData_Array<SDate_PlayerAnimEventConfig> Sdata_zhaoyun = new SData_Array<SDate_PlayerAnimEventConfig>("SDataTable/zhaoyun");
		arrSdata.Add(Sdata_zhaoyun);
		
		SData_Array<SData_PlayerProp> plac_prop = new SData_Array<SData_PlayerProp>("SDataTable/PlayerProp");
		arrSdata.Add(plac_prop);
		
		SData_Array<SData_ShockCameraProp> shockcamera_prop = new SData_Array<SData_ShockCameraProp>("SDataTable/ShockCameraProp");
		arrSdata.Add(shockcamera_prop);

		SData_Array<SData_EnemyProp> enemy_prop = new SData_Array<SData_EnemyProp>("SDataTable/EnemyProp");
		arrSdata.Add(enemy_prop);
		
		return 1;
	}
	public SData_Array<T> GetSData_Array<T>(SDataTableEnum index) where T : SData_BaseData, new()
	{
		// The cast throws InvalidCastException when T is not the row type loaded at that position.
		SData_Array<T> sda = (SData_Array<T>) arrSdata[(int)index];
		return sda;
	}
	public T GetSDataHash<T>(SDataTableEnum  index, int  item) where T : SData_BaseData, new()
	{
		SData_Array<T>  sda = (SData_Array<T>) arrSdata[(int)index];
		T sd = sda.GetHashItem(item);
		return sd;
	}
};
