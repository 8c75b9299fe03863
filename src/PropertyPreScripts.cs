/*
 * Fills a panel for one avatar id according to a view type. Stat views read level rows from the
 * avatar level table and feed them to one PropertySlider per stat in a grid, and the player info
 * view shows the avatar's story text. SetPropertyInfo is the entry point: it hides every section
 * through Init, sets the title, then turns on only the parts the chosen view uses. Grid children
 * are reused by index and only missing ones are instantiated, so repeated calls keep the same four
 * sliders.
 */
using UnityEngine;

public class PropertyPreScripts : MonoBehaviour
{
	public GameObject propertySliderPrefab;
	public GameObject[] avatarNameImg;
	public UIGrid propertyGrid;
	public UIAtlas mAtlas;
	public UISprite titleBg;
	public UILabel titleText;

	public GameObject currentTitle;
	public GameObject maxTitle;

	public GameObject propertyImg;
	public GameObject informationView;
	public UISprite rankIcon;

	public UILabel playerInfo;
	public UISprite wingIcon;

	/// <summary>
	/// Filled only by SetCurrentProperty, from the avatars the player owns.
	/// </summary>
	AvatarData avatarData;

	/// <summary>
	/// Set by SetPropertyInfo before any loader runs; every table lookup in this class is keyed on
	/// it.
	/// </summary>
	int avatarId;
	int avatarLevel;

	void Start()
	{
	}

	/// <summary>
	/// With needClear false, the grid's active state is left alone. Its existing sliders stay
	/// visible and can animate from their present values instead of being reset.
	/// </summary>
	void Init(bool needClear = true)
	{
		if (needClear)
		{
			propertyGrid.gameObject.SetActive(false);
		}


		informationView.gameObject.SetActive(false);
		rankIcon.gameObject.SetActive(false);

		playerInfo.gameObject.SetActive(false);

		wingIcon.gameObject.SetActive(false);

		maxTitle.gameObject.SetActive(false);

		currentTitle.SetActive(false);
		maxTitle.SetActive(false);

		titleText.gameObject.SetActive(false);

		propertyImg.SetActive(false);

		for (int i = 0; i < avatarNameImg.Length; i ++)
		{
			avatarNameImg[i].SetActive(false);
		}

		// The title background's atlas is reassigned on every call, before SetTitleText picks a
		// sprite name from it.
		titleBg.atlas = mAtlas;
	}

	/// <summary>
	/// Only the CURRENTPRO view forwards needClear. The player and max stat views are called with
	/// their defaults, so their bars are always set instantly.
	/// </summary>
	public void SetPropertyInfo(PropertyEnum.ViewType vType, bool active, int id, bool needClear = true)
	{
		Init(needClear);
			avatarId = id;
		SetTitleText(active, vType);

		if (vType == PropertyEnum.ViewType.CURRENTPRO)
		{
			propertyGrid.gameObject.SetActive(true);
			SetCurrentProperty(needClear);
		}
		else if (vType == PropertyEnum.ViewType.PLAYERINFO)
		{
			informationView.gameObject.SetActive(true);
			playerInfo.gameObject.SetActive(true);
			SetPlayerInfo();
		}
		else if (vType == PropertyEnum.ViewType.PLAYERPRO)
		{
			propertyGrid.gameObject.SetActive(true);
			SetPlayerProperty();
		}
		else if (vType == PropertyEnum.ViewType.MAXPRO)
		{
			propertyGrid.gameObject.SetActive(true);
			SetMaxProperty();
		}
		else if (vType == PropertyEnum.ViewType.WINGINFO)
		{
			informationView.gameObject.SetActive(true);
			rankIcon.gameObject.SetActive(true);
			wingIcon.gameObject.SetActive(true);
			SetWingInfo();
		}
		
		else if (vType == PropertyEnum.ViewType.WINGPRO)
		{
			propertyGrid.gameObject.SetActive(true);
			SetWingProperty();
		}
		else
		{
			Debug.Log("没有类型设置错误");
		}
	}

	public void SetTitleText(bool active, PropertyEnum.ViewType vType)
	{
		if (active)
		{
			titleBg.spriteName = "BGBG4";
		}
		else
		{
			titleBg.spriteName = "BGBG5";
		}

		// Only the current, max and player stat views turn on a title element; the info and wing
		// views show just the background.
		switch (vType)
		{
			case PropertyEnum.ViewType.CURRENTPRO:
			currentTitle.gameObject.SetActive(true);
			break;
			case PropertyEnum.ViewType.MAXPRO:
			maxTitle.gameObject.SetActive(true);
			break;
			case PropertyEnum.ViewType.PLAYERPRO:
			propertyImg.SetActive(true);
			break;
			case PropertyEnum.ViewType.PLAYERINFO:
			break;
		}
	}

	void SetCurrentProperty(bool needClear = true)
	{
		avatarData = SingletonBehaviour<DataPool>.Instance.playerUnit.GetAvatar(avatarId);
		// If the player does not own the avatar, the grid has already been turned on, but its
		// sliders keep whatever they showed before.
		if (avatarData == null)
		{
			Debug.Log("未拥有");
			return;
		}
		avatarLevel = avatarData.Level;
		SheetManager.AvatarLevelPropRow rowLevel = SheetManager.AvatarLevelProp.FindByID_Level(avatarId, avatarLevel);
		SheetManager.AvatarLevelPropRow maxRow = SheetManager.AvatarLevelProp.FindByID_Level(avatarId, AvatarData.GetMaxLevel());

		SheetManager.AvatarLevelPropRow nextRow = null;
		// When the current-level lookup gives the same row as the max-level lookup, there is no
		// next level, so the max row is used as the next row. For example, an avatar at max level
		// reads that one row for current, next and max.
		if (rowLevel == maxRow)
			nextRow = SheetManager.AvatarLevelProp.FindByID_Level(avatarId, AvatarData.GetMaxLevel());
		else
			nextRow = SheetManager.AvatarLevelProp.FindByID_Level(avatarId, avatarLevel + 1);

		// Runs once for each PropertyType from 0 to (int)CRIT, which makes four sliders in enum
		// order: HP, DEFENSE, ATTACK, CRIT. Child i of the grid shows stat i.
		for (int i = 0; i < (int)PropertyEnum.PropertyType.CRIT + 1; i++)
		{
			GameObject sliderObj = null;
			if(propertyGrid.transform.childCount > i)
			{
				sliderObj = propertyGrid.transform.GetChild(i).gameObject;
			}
			else
			{
				// Any child the grid lacks is created from the prefab and parented to the grid at
				// unit scale, so Reposition can lay it out.
				sliderObj = Instantiate(propertySliderPrefab) as GameObject;
				sliderObj.transform.parent = propertyGrid.transform;
				sliderObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
			SetProperty(sliderObj.GetComponent<PropertySlider>(), (PropertyEnum.PropertyType)i, rowLevel, nextRow, maxRow, needClear);

		}
		propertyGrid.Reposition();
	}

	void SetPlayerInfo()
	{
		SheetManager.AvatarBasicRow basicRow = SheetManager.AvatarBasic.FindByID(avatarId);
		playerInfo.text = basicRow.Story;
	}

	void SetPlayerProperty(bool needClear = true)
	{
		// Shows each stat's level 1 value as the current bar, measured against the max-level value
		// as the scale.
		SheetManager.AvatarLevelPropRow level1Row = SheetManager.AvatarLevelProp.FindByID_Level(avatarId, 1);
		SheetManager.AvatarLevelPropRow maxRow = SheetManager.AvatarLevelProp.FindByID_Level(avatarId, AvatarData.GetMaxLevel());
		for (int i = 0; i < (int)PropertyEnum.PropertyType.CRIT + 1; i++)
		{
			GameObject sliderObj = null;
			if(propertyGrid.transform.childCount > i)
			{
				sliderObj = propertyGrid.transform.GetChild(i).gameObject;
			}
			else
			{
				sliderObj = Instantiate(propertySliderPrefab) as GameObject;
				sliderObj.transform.parent = propertyGrid.transform;
				sliderObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			}

			SetProperty(sliderObj.GetComponent<PropertySlider>(), (PropertyEnum.PropertyType)i, level1Row, maxRow, false, needClear);
		}
		propertyGrid.Reposition();
	}

	void SetMaxProperty(bool needClear = true)
	{
		// The max row is both the data and the scale. isCurrent true then zeroes the current
		// value, so the later bar fills completely and the label prints the max value.
		SheetManager.AvatarLevelPropRow maxRow = SheetManager.AvatarLevelProp.FindByID_Level(avatarId, AvatarData.GetMaxLevel());
		for (int i = 0; i < (int)PropertyEnum.PropertyType.CRIT + 1; i++)
		{
			GameObject sliderObj = null;
			if(propertyGrid.transform.childCount > i)
			{
				sliderObj = propertyGrid.transform.GetChild(i).gameObject;
			}
			else
			{
				sliderObj = Instantiate(propertySliderPrefab) as GameObject;
				sliderObj.transform.parent = propertyGrid.transform;
				sliderObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			}

			SetProperty(sliderObj.GetComponent<PropertySlider>(), (PropertyEnum.PropertyType)i, maxRow, maxRow, true, needClear);
		}
		propertyGrid.Reposition();
	}

	void SetWingInfo()
	{

	}

	void SetWingProperty()
	{

	}
	
	/// <summary>
	/// Maps HP to HP, ATTACK to AP, DEFENSE to CP and CRIT to CRT from all three rows. It flags the
	/// slider as a player stat, which turns on its full-bar layout when current equals max.
	/// </summary>
	void SetProperty(PropertySlider propertySlider, PropertyEnum.PropertyType pet, SheetManager.AvatarLevelPropRow currentRow, SheetManager.AvatarLevelPropRow nextRow, SheetManager.AvatarLevelPropRow maxRow, bool needClear = true)
	{
		int currentValue = 0;
		int nextValue = 0;
		int maxValue = 0;

		switch (pet)
		{
			case PropertyEnum.PropertyType.HP:
				currentValue = currentRow.HP;
				nextValue = nextRow.HP;
				maxValue = maxRow.HP;
				break;
			case PropertyEnum.PropertyType.ATTACK:
				currentValue = currentRow.AP;
				nextValue = nextRow.AP;
				maxValue = maxRow.AP;
				break;
			case PropertyEnum.PropertyType.DEFENSE:
				currentValue = currentRow.CP;
				nextValue = nextRow.CP;
				maxValue = maxRow.CP;
				break;
			case PropertyEnum.PropertyType.CRIT:
				currentValue = currentRow.CRT;
				nextValue = nextRow.CRT;
				maxValue = maxRow.CRT;
				break;
		}
		propertySlider.SetPropertySlider(pet, currentValue, nextValue, maxValue, needClear, true);
	}

	/// <summary>
	/// Reads one row for both current and next, then zeroes one of them. isCurrent true keeps only
	/// the next segment, and false keeps only the current one. For example, HP 120 at level 1 and
	/// 900 at max with isCurrent false gives current 120, next 0, max 900.
	/// </summary>
	void SetProperty(PropertySlider propertySlider, PropertyEnum.PropertyType pet, SheetManager.AvatarLevelPropRow currentRow, SheetManager.AvatarLevelPropRow maxRow, bool isCurrent, bool needClear = true)
	{
		int currentValue = 0;
		int nextValue = 0;
		int maxValue = 0;
		
		switch (pet)
		{
			case PropertyEnum.PropertyType.HP:
				currentValue = currentRow.HP;
				nextValue = currentRow.HP;
				maxValue = maxRow.HP;
				break;
			case PropertyEnum.PropertyType.ATTACK:
				currentValue = currentRow.AP;
				nextValue = currentRow.AP;
				maxValue = maxRow.AP;
				break;
			case PropertyEnum.PropertyType.DEFENSE:
				currentValue = currentRow.CP;
				nextValue = currentRow.CP;
				maxValue = maxRow.CP;
				break;
			case PropertyEnum.PropertyType.CRIT:
				currentValue = currentRow.CRT;
				nextValue = currentRow.CRT;
				maxValue = maxRow.CRT;
				break;
		}

		if (isCurrent)
		{
			currentValue = 0;
		}
		else
		{
			nextValue = 0;
		}
		propertySlider.SetPropertySlider(pet, currentValue, nextValue, maxValue, needClear, false);
	}
}
