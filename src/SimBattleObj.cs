using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One figure of the 2D battle simulator (prefab "battle/SimObj"): a foe (type 1) with its own
/// combat values, or the hero (type 2), whose values live in PlayerPropertyUpdate. Tapping a foe
/// strikes it with the hero's plain attack.
/// </summary>
public class SimBattleObj : MonoBehaviour
{
	public const int TYPE_FOE = 1;
	public const int TYPE_PLAYER = 2;

	public UILabel m_label;
	public NPCPropertyUpdate prop = new NPCPropertyUpdate();

	int m_type;
	int m_id;

	/// <summary>
	/// Sets the figure up: for a foe, id is its EnemyProp ID and its values are built afresh;
	/// for the hero, id is the hero's ID.
	/// </summary>
	public void initData(int type, int id)
	{
		m_type = type;
		m_id = id;
		prop = new NPCPropertyUpdate();
		if (type == TYPE_FOE)
		{
			CDataIn_Init dataIn = new CDataIn_Init();
			dataIn.NPCID = id;
			CDataOut_Init dataOut;
			prop.Init(dataIn, out dataOut);
		}
		ShowText(string.Empty);
	}

	/// <summary>
	/// The hero strikes this foe with the plain attack.
	/// </summary>
	public void onClick()
	{
		if (m_type != TYPE_FOE || prop.m_props == null || prop.m_props.HP <= 0)
		{
			return;
		}
		prop.CallIn.m_Type = CDataIn_Update.CallType.Atack;
		prop.CallIn.ShifterHneck = false;
		prop.CallIn.SkillID = 0;
		prop.CallOnce();
		UpdateX(prop.CallOut);
	}

	/// <summary>
	/// Readies the hero's skill in slot idx (1 to 3 in the hero's SkillProp rows, 0 the plain
	/// attack) against this foe; the caller then makes the call (prop.CallOnce).
	/// </summary>
	public void UseSkillIdx(int idx)
	{
		prop.CallIn.m_Type = CDataIn_Update.CallType.Atack;
		prop.CallIn.ShifterHneck = false;
		prop.CallIn.SkillID = 0;
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props != null ? PlayerPropertyUpdate.Instance.m_props.m_basicProp : null;
		if (hero == null || idx <= 0)
		{
			return;
		}
		List<SheetManager.SkillPropRow> skills = SheetManager.SkillProp.FindByAvatarID(hero.ID);
		if (idx - 1 < skills.Count)
		{
			prop.CallIn.SkillID = skills[idx - 1].SpellID;
		}
	}

	/// <summary>
	/// Shows the result of the last call on the figure: the damage, "miss", "dodge", a crit
	/// mark, and hides a foe that died.
	/// </summary>
	public void UpdateX(CDataOut_Update callOut)
	{
		string text;
		if (callOut.IsDodge)
		{
			text = "dodge";
		}
		else if (callOut.IsMiss)
		{
			text = "miss";
		}
		else
		{
			text = (callOut.IsOngoing ? "crit -" : "-") + callOut.Damage;
		}
		if (m_type == TYPE_FOE && prop.m_props != null)
		{
			text += "\nHP:" + prop.m_props.HP + "/" + prop.m_props.MaxHP;
		}
		ShowText(text);
		if (SingletonBehaviour<BattleSim>.Instance != null)
		{
			SingletonBehaviour<BattleSim>.Instance.AddLog(m_id + ":" + text.Replace("\n", " "));
		}
		if (m_type == TYPE_FOE && prop.m_props != null && prop.m_props.HP <= 0)
		{
			gameObject.SetActive(false);
		}
	}

	void ShowText(string text)
	{
		if (m_label == null)
		{
			m_label = GetComponentInChildren<UILabel>();
		}
		if (m_label != null)
		{
			m_label.text = text;
		}
	}
}
