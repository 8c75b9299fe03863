using UnityEngine;

/// <summary>
/// One dropped or rewarded item as the reward icons show it (CommonFunc.WealthData2DropItemData).
/// </summary>
public class CDataOut_DropItem
{
	public int ItemID;
	public WealthData.Type ItemType;
	public int nCount;
	public int nLevel;
	public string sprName;
	public string strName;
	public Color FColor = Color.white;
}
