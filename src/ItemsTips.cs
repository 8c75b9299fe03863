using UnityEngine;

/// <summary>
/// The tip box shown while an item icon is pressed: the item's name and, for items of the item
/// table, their description.
/// </summary>
public class ItemsTips : MonoBehaviour
{
	public UILabel m_name;
	public UILabel m_desc;

	public void InitDate(WealthData.Type type, int id)
	{
		if (type == WealthData.Type.Item)
		{
			SheetManager.ItemRow row = SheetManager.Item.FindByID(id);
			m_name.text = row == null ? string.Empty : row.Name;
			m_desc.text = row == null ? string.Empty : row.Desc;
			return;
		}
		m_name.text = new WealthData(type, 0, id).GetName(type, id);
		m_desc.text = string.Empty;
	}
}
