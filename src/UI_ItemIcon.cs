/*
 * Displays one item slot: quality frame, icon, count, corner, top and extra labels, and badges,
 * driven by write-only properties, several of which hide their part when given an empty value.
 * OtherFill chooses the icon atlas and quality visuals from a WealthData entry. Clicks report the
 * slot's index to a handler. UseItemTips ties presses to one tip window shared by all item icons,
 * shown and placed near the pressed icon while held and hidden on release.
 */
using UnityEngine;
using UnityEngine.Events;

public class UI_ItemIcon : MonoBehaviour
{
	//品质背景（外框）
	[SerializeField]
	private UISprite m_qualityFrame;

	//图标
	[Space(10f)]
	[SerializeField]
	private UISprite m_icon;

	[SerializeField]
	public UISprite m_baseIcon;

	[Space(10f)]
	[SerializeField]
	private GameObject m_itemExtra;

	[Space(10f)]
	[SerializeField]
	private UILabel m_extraLabel;

	//【右下角】数量/等级标签
	[SerializeField]
	private UILabel m_countLabel;

	//【左上角】标签
	[SerializeField]
	private UILabel m_cornerLabel;

	//【上方】标签
	[SerializeField]
	private UILabel m_topLabel;

	//new标签
	[Space(10f)]
	[SerializeField]
	private GameObject m_newTag;

	//感叹号
	[Space(10f)]
	[SerializeField]
	private GameObject m_exclamation;

	//4级品质时的流光特效
	[Space(10f)]
	[SerializeField]
	private GameObject m_quality4Effect;

	//5级品质时的流光特效
	[SerializeField]
	private GameObject m_quality5Effect;

	//碎片标记
	[Space(10f)]
	[SerializeField]
	private GameObject m_fragmentObject;

	//背包装备碎片的数量
	[SerializeField]
	private UILabel m_fragmentCount;

	//默认图集
	[Space(10f)]
	[SerializeField]
	private UIAtlas m_defaultAtlas;

	//装备图集
	[SerializeField]
	private UIAtlas m_equipmentAtlas;

	//index标记，确定点击的是哪个ItemIcon
	private int m_index;

	/// <summary>
	/// Set through OnClickHandler; OnClick passes it m_index so one handler can serve many slots.
	/// </summary>
	private UnityAction<int> m_onClick;

	//按下item时出现的窗体
	private static ItemsTips s_itemTips;

	/// <summary>
	/// Yellow frame color used for currency entries in OtherFill.
	/// </summary>
	public static readonly Color CurrencyColor = new Color(1f, 1f, 0f);

	//索引
	public int Index
	{
		set
		{
			m_index = value;
		}
	}

	//new标签
	public bool ShowNew
	{
		set
		{
			m_newTag.SetActive(value);
		}
	}

	//是否显示感叹号
	public bool ShowExclamation
	{
		set
		{
			m_exclamation.SetActive(value);
		}
	}

	//4级品质流光特效
	public bool ShowQuality4Effect
	{
		set
		{
			m_quality4Effect.SetActive(value);
			if (value)
			{
				// Restarting the animation makes the shimmer play from its first frame each time
				// it is shown.
				m_quality4Effect.GetComponent<UISpriteAnimation>().ResetToBeginning();
			}
		}
	}

	//5级品质流光特效
	public bool ShowQuality5Effect
	{
		set
		{
			m_quality5Effect.SetActive(value);
			if (value)
			{
				m_quality5Effect.GetComponent<UISpriteAnimation>().ResetToBeginning();
			}
		}
	}

	//是否显示品质背景（外框）
	public bool ShowQualityFrame
	{
		set
		{
			((Component)m_qualityFrame).gameObject.SetActive(value);
		}
	}

	//品质背景颜色
	public Color QualityColor
	{
		set
		{
			m_qualityFrame.color = value;
		}
	}

	//图标颜色
	public Color IconColor
	{
		get
		{
			return m_icon.color;
		}
		set
		{
			m_icon.color = value;
		}
	}

	//可调节图标大小
	public float IconScale
	{
		set
		{
			((Component)m_icon).transform.localScale = Vector3.one * value;
		}
	}

	//图标名称
	public string IconName
	{
		set
		{
			// A null or empty name also hides the icon object.
			m_icon.spriteName = value;
			((Component)m_icon).gameObject.SetActive(!string.IsNullOrEmpty(value));
		}
	}

	//图标用哪个图集
	public WealthData.Type IconAtlasType
	{
		set
		{
			// Only Equipment has its own atlas; every other type, currencies included, uses the
			// default atlas.
			switch (value)
			{
			case WealthData.Type.Equipment:
				m_icon.atlas = m_equipmentAtlas;
				break;
			default:
				m_icon.atlas = m_defaultAtlas;
				break;
			}
		}
	}

	//小方框的图标名称
	public string BaseIconName
	{
		set
		{
			m_baseIcon.spriteName = value;
			((Component)m_baseIcon).gameObject.SetActive(!string.IsNullOrEmpty(value));
		}
	}

	//小方框的颜色
	public Color BaseIconColor
	{
		set
		{
			m_baseIcon.color = value;
		}
	}

	//小方框是否显示
	public bool ShowBaseIcon
	{
		set
		{
			((Component)m_baseIcon).gameObject.SetActive(value);
		}
	}

	//背包装备碎片的数量
	public int FragmentCount
	{
		set
		{
			//大于0就显示装备碎片
			if (value > 0)
			{
				// For example 3 shows as "x3"; zero or negative hides the badge and leaves the old
				// text.
				m_fragmentCount.text = string.Format("x{0}", value);
				m_fragmentObject.SetActive(true);
			}
			else
			{
				m_fragmentObject.SetActive(false);
			}
		}
	}

	public bool ShowItemExtra
	{
		set
		{
			m_itemExtra.SetActive(value);
		}
	}

	//【右下角】数量/等级标签
	public string CountText
	{
		set
		{
			// The label is hidden for null, empty, "1" and "0", so a single item shows no count
			// while "2" does.
			m_countLabel.text = value;
			((Component)m_countLabel).gameObject.SetActive(!string.IsNullOrEmpty(value) && value != "1" && value != "0");
		}
	}

	//【左上角】标签
	public string CornerText
	{
		set
		{
			m_cornerLabel.text = value;
			((Component)m_cornerLabel).gameObject.SetActive(!string.IsNullOrEmpty(value));
		}
	}

	//【上方】标签
	public string TopText
	{
		set
		{
			m_topLabel.text = value;
			((Component)m_topLabel).gameObject.SetActive(!string.IsNullOrEmpty(value));
		}
	}

	//字符串
	public string ExtraText
	{
		set
		{
			m_extraLabel.text = value;
			((Component)m_extraLabel).gameObject.SetActive(!string.IsNullOrEmpty(value));
		}
	}

	//【左上角】标签的颜色
	public Color CornerTextColor
	{
		set
		{
			m_cornerLabel.color = value;
		}
	}

	//【上方】标签的颜色
	public Color TopTextColor
	{
		set
		{
			m_topLabel.color = value;
		}
	}

	//字符串标签的颜色
	public Color ExtraTextColor
	{
		set
		{
			m_extraLabel.color = value;
		}
	}

	//图标置灰（奖励待领取时）
	public bool _grayed { set { IconColor = value ? Color.gray : Color.white; } }

	//按下时是否显示物品说明；作为模板的格子；宝石星级
	public bool showItemTips;
	public bool Template;
	public int StarLevel;

	//是否可以点击（关闭时不响应点击和按下）
	public bool isButton
	{
		set
		{
			// Clicks and presses need a collider, so disabling it silences both; with no collider
			// the setter does nothing.
			Collider collider = base.gameObject.GetComponent<Collider>();
			if (null != collider)
			{
				collider.enabled = value;
			}
		}
	}

	public UnityAction<bool> onPress;

	/// <summary>
	/// Reached through NGUI's click message; does nothing until a handler is set.
	/// </summary>
	private void OnClick()
	{
		if (m_onClick != null)
		{
			m_onClick(m_index);
		}
	}

	public UnityAction<int> OnClickHandler
	{
		set
		{
			m_onClick = value;
		}
	}

	private void OnItemIconPress(GameObject go, bool pressed)
	{
		// Presses do nothing until some icon has created the shared tip window, and onPress fires
		// only then.
		if (null != s_itemTips)
		{
			if (pressed)
			{
				((Component)s_itemTips).gameObject.SetActive(true);
				// Shows the type and id stored by this icon's last UseItemTips call.
				s_itemTips.InitDate(m_tipsType, m_tipsId);
				UpdateItemTipsPosition();
			}
			else
			{
				((Component)s_itemTips).gameObject.SetActive(false);
			}
			if (onPress != null)
			{
				onPress(pressed);
			}
		}
	}

	private WealthData.Type m_tipsType;

	private int m_tipsId;

	/// <summary>
	/// Each call stores what to show and adds OnItemIconPress to the listener again; += does not
	/// check for an existing subscription.
	/// </summary>
	public void UseItemTips(WealthData.Type type, int id)
	{
		m_tipsType = type;
		m_tipsId = id;
		if (null == s_itemTips)
		{
			// Built once on first use, parented to the top root and kept hidden until a press
			// shows it.
			s_itemTips = (Object.Instantiate(SingletonBehaviour<ResourceManager>.Instance.GetPrefab("ItemsTip")) as GameObject).GetComponent<ItemsTips>();
			UI_Manager.AddToTopRoot(((Component)s_itemTips).transform);
			((Component)s_itemTips).gameObject.SetActive(false);
		}
		UIEventListener.Get(base.gameObject).onPress += OnItemIconPress;
	}

	/// <summary>
	/// Starts the tip at this icon's position, then measures the tip's first child sprite and this
	/// widget, each scaled by its local scale.
	/// </summary>
	private void UpdateItemTipsPosition()
	{
		((Component)s_itemTips).transform.position = base.transform.position;
		Vector2 tipsSize = ((Component)((Component)s_itemTips).transform.GetChild(0)).GetComponent<UISprite>().localSize;
		Vector3 localScale = ((Component)s_itemTips).transform.GetChild(0).localScale;
		tipsSize = new Vector2(tipsSize.x * localScale.x, tipsSize.y * localScale.y);
		Vector2 selfSize = base.gameObject.GetComponent<UIWidget>().localSize;
		Vector2 vector = base.gameObject.transform.localScale;
		selfSize = new Vector2(selfSize.x * vector.x, selfSize.y * vector.y);
		// Fixed reference resolution; half its height, 360, is the top limit in local units.
		Vector2 screenSize = new Vector2(1280f, 720f);
		Vector3 localPosition = ((Component)s_itemTips).transform.localPosition;
		// Example: at y 200 with icon height 100 and tip height 150 this gives 200+50+150=400,
		// above 360, so y becomes 200-50=150.
		float num = localPosition.y + selfSize.y / 2f + tipsSize.y;
		if (num > screenSize.y * 0.5f)
		{
			num = localPosition.y - selfSize.y / 2f;
		}
		// Only the left side is clamped: x never goes below -425.
		if (localPosition.x < -425f)
		{
			localPosition.x = -425f;
		}
		((Component)s_itemTips).transform.localPosition = new Vector3(localPosition.x, num, 0f);
	}

	/// <summary>
	/// Plain items take their atlas type from the item sheet row's Type1 value; every other type
	/// uses its own type.
	/// </summary>
	public void OtherFill(WealthData data)
	{
		if (data.m_type == WealthData.Type.Item)
		{
			IconAtlasType = (WealthData.Type)SheetManager.Item.FindByID(data.m_id).Type1;
		}
		else
		{
			IconAtlasType = data.m_type;
		}
		int quality = 0;
		// Both shimmers are cleared first so a reused slot keeps none from earlier data.
		ShowQuality4Effect = false;
		ShowQuality5Effect = false;
		switch (data.m_type)
		{
		// BirdEgg and Equipment change nothing beyond the atlas and cleared shimmers.
		case WealthData.Type.BirdEgg:
			break;
		case WealthData.Type.Equipment:
			break;
		case WealthData.Type.Item:
			FragmentCount = 0;
			quality = SheetManager.Item.FindByID(data.m_id).Quality;
			QualityColor = CommonFunc.GetEquipmentInnerGlowColor(quality);
			// Quality 0 hides the base frame; 3 turns on m_quality4Effect and 4 turns on
			// m_quality5Effect, and other nonzero values show neither.
			if (quality == 0)
			{
				ShowBaseIcon = false;
			}
			else
			{
				BaseIconColor = CommonFunc.GetEquipmentInnerGlowColor(quality);
				BaseIconName = "ItemColorFrame";
				ShowBaseIcon = true;
				if (quality == 3)
				{
					ShowQuality4Effect = true;
					ShowQuality5Effect = false;
				}
				else if (quality == 4)
				{
					ShowQuality4Effect = false;
					ShowQuality5Effect = true;
				}
			}
			ShowItemExtra = true;
			break;
		// Currencies get the fixed yellow frame with no base frame or extra panel.
		case WealthData.Type.Gold:
		case WealthData.Type.Diamond:
		case WealthData.Type.Exp:
		case WealthData.Type.Honor:
			FragmentCount = 0;
			QualityColor = CurrencyColor;
			ShowBaseIcon = false;
			ShowItemExtra = false;
			break;
		}
	}
}
