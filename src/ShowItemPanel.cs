/*
 * Drives one showcase panel that offers a single avatar, wing or weapon, picks which one to offer,
 * prices it and handles the buy or one-key upgrade click. Callers set the current item through
 * InitRandomItem, InitItem or SetTryAvatarItem. Each stores it in m_currentItem and calls
 * ShowItem, which prices it, toggles the buttons and model roots by showType and restyles the buy
 * button. Every button routes to OnBuyClick, which dispatches on showType into CommonFunc purchase
 * calls. OnBuySuccess then saves through BattleManager and plays a sound and effects, and either
 * moves showType on (unlock to upgrade) and redraws, or freezes the panel in its max-level look.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShowItemPanel : MonoBehaviour
{
	/// <summary>
	/// Member order matters: the last fallback in GetWinLoseRandomShowItem casts a value in 0..2
	/// straight to this enum, so 0 is Avatar, 1 Wing and 2 Weapon.
	/// </summary>
	public enum ItemType
	{
		Avatar,
		Wing,
		Weapon
	}

	/// <summary>
	/// Picks the buttons, model root, price source and post-purchase step for the current item;
	/// MaxAvatar is also the state used when nothing is left to offer, and ShowItem always draws it
	/// with the avatar root.
	/// </summary>
	public enum ShowItemType
	{
		AvatarUnlock,
		WingUnlock,
		WeaponUnlock,
		AvatarUpgrade,
		WingUpgrade,
		WeaponUpgrade,
		MaxAvatar
	}

	/// <summary>
	/// One candidate offer. id is 1-based, because ShowItem and UpdatePrice index arrays with id -
	/// 1, and for wing and weapon entries built by GetWinLoseRandomShowItem it is the owning
	/// avatar's id.
	/// </summary>
	public struct ShowItemStruck
	{
		public int id;
		public ItemType type;
		public ShowItemType showType;
	}

	private const string SPRITE_NAME_NEW_AVATAR = "LabelXiYouBuJiang";

	private const string SPRITE_NAME_NEW_WING = "LabelJieSuanZhanChi";

	private const string SPRITE_NAME_NEW_WEAPON = "LabelWuQi";

	private const string BILL_IMAGE_NAME_GOLD = "IconGold";

	private const string BILL_IMAGE_NAME_RMB = "IconDiamond";

	private const int WING_1_UNLOCK_AUDIO_ID = 504;

	private const int AVATAR_1_UNLOCK_AUDIO_ID = 604;

	private const int WEAPON_1_UNLOCK_AUDIO_ID = 704;

	private const int WING_2_UNLOCK_AUDIO_ID = 502;

	private const int AVATAR_2_UNLOCK_AUDIO_ID = 602;

	private const int WEAPON_2_UNLOCK_AUDIO_ID = 702;

	private const int WING_3_UNLOCK_AUDIO_ID = 503;

	private const int AVATAR_3_UNLOCK_AUDIO_ID = 603;

	private const int WEAPON_3_UNLOCK_AUDIO_ID = 703;

	private const int WING_4_UNLOCK_AUDIO_ID = 501;

	private const int AVATAR_4_UNLOCK_AUDIO_ID = 601;

	private const int WEAPON_4_UNLOCK_AUDIO_ID = 701;

	private const int WING_5_UNLOCK_AUDIO_ID = 505;

	private const int AVATAR_5_UNLOCK_AUDIO_ID = 605;

	private const int WEAPON_5_UNLOCK_AUDIO_ID = 705;

	public UISprite rankSprite;

	public UISprite rankBackgroundSprite;

	public UISprite itemTypeSprite;

	public UISprite maxLevelSprite;

	public UISprite priceTypeSprite;

	public UILabel priceLabel;

	public UILabel rmbPriceLabel;

	public GameObject buyBtnRoot;

	public UIButton buyAvatarBtn;

	public UIButton buyWingBtn;

	public UIButton buyWeaponBtn;

	public UIButton oneKeyLevelupBtn;

	public UIButton oneKeyStrengthenBtn;

	public UISprite buyAvatarBtnSprite;

	public UISprite buyWingBtnSprite;

	public UISprite buyWeaponBtnSprite;

	public UISprite oneKeyLevelupBtnSprite;

	public GameObject weaponRoot;

	public GameObject[] weapons;

	public GameObject avatarRoot;

	public GameObject[] avatars;

	public GameObject wingRoot;

	public GameObject[] wings;

	public ParticleSystem normalLevelupEffect;

	public ParticleSystem avatarLevelupEffect;

	/// <summary>
	/// Shared state read by ShowItem, UpdatePrice, OnBuyClick, OnBuySuccess and PlaySound; being a
	/// struct, ItemStruck hands callers a copy, so they cannot change the panel through it.
	/// </summary>
	private ShowItemStruck m_currentItem;

	/// <summary>
	/// Scratch pool of candidates, cleared at the start of each random pick and then sampled by
	/// index.
	/// </summary>
	private List<ShowItemStruck> m_itemList = new List<ShowItemStruck>();

	/// <summary>
	/// Set to true only by SetTryAvatarItem; every other entry point resets it to false.
	/// </summary>
	private bool m_bInTrying;

	/// <summary>
	/// Read only by OnBuyClick, where it chooses the share bill type passed to
	/// CommonFunc.BuyAvatar.
	/// </summary>
	public bool isWin;

	public ShowItemStruck ItemStruck
	{
		get
		{
			return m_currentItem;
		}
	}

	public bool IsInTrying
	{
		get
		{
			return m_bInTrying;
		}
	}

	/// <summary>
	/// Routes all five buttons to the same handler, which decides what to do from
	/// m_currentItem.showType and not from which button was pressed; both effects start stopped and
	/// hidden until OnBuySuccess plays one.
	/// </summary>
	private void Awake()
	{
		EventDelegate.Add(buyAvatarBtn.onClick, OnBuyClick);
		EventDelegate.Add(buyWingBtn.onClick, OnBuyClick);
		EventDelegate.Add(buyWeaponBtn.onClick, OnBuyClick);
		EventDelegate.Add(oneKeyLevelupBtn.onClick, OnBuyClick);
		EventDelegate.Add(oneKeyStrengthenBtn.onClick, OnBuyClick);
		normalLevelupEffect.Stop();
		normalLevelupEffect.gameObject.SetActive(false);
		avatarLevelupEffect.Stop();
		avatarLevelupEffect.gameObject.SetActive(false);
	}

	/// <summary>
	/// Picks the item itself, then draws it; unlike InitItem, the caller supplies nothing.
	/// </summary>
	public void InitRandomItem()
	{
		m_bInTrying = false;
		GetWinLoseRandomShowItem();
		ShowItem();
	}

	/// <summary>
	/// Takes the item as given, without checking ownership or level, so the caller must pass a
	/// showType that fits the player's data.
	/// </summary>
	public void InitItem(int itemId, ShowItemType showType, ItemType itemType)
	{
		m_bInTrying = false;
		m_currentItem.id = itemId;
		m_currentItem.type = itemType;
		m_currentItem.showType = showType;
		ShowItem();
	}

	/// <summary>
	/// Same as the other InitItem overload but copies the three fields out of a prepared struct.
	/// </summary>
	public void InitItem(ShowItemStruck struck)
	{
		m_bInTrying = false;
		m_currentItem.id = struck.id;
		m_currentItem.type = struck.type;
		m_currentItem.showType = struck.showType;
		ShowItem();
	}

	/// <summary>
	/// Unlike InitItem, only the id is given; the showType is worked out from the player's avatar
	/// data before drawing.
	/// </summary>
	public void SetTryAvatarItem(int avatarId)
	{
		m_bInTrying = true;
		m_currentItem.id = avatarId;
		m_currentItem.type = ItemType.Avatar;
		SetAvatarItemState(avatarId);
		ShowItem();
	}

	/// <summary>
	/// A missing avatar or one only held as a try avatar counts as not yet bought and gets
	/// AvatarUnlock; an owned one gets AvatarUpgrade below the max level and MaxAvatar at it.
	/// </summary>
	private void SetAvatarItemState(int avatarId)
	{
		AvatarData avatar = DataPool.Player.GetAvatar(avatarId);
		if (avatar == null || avatar.isTryAvatar)
		{
			m_currentItem.showType = ShowItemType.AvatarUnlock;
			return;
		}
		// Uses the real level, so a cached try level for this avatar decides between upgrade and
		// max instead of the stored level.
		int avatarRealLevel = GetAvatarRealLevel(avatarId);
		if (avatarRealLevel < AvatarData.GetMaxLevel())
		{
			m_currentItem.showType = ShowItemType.AvatarUpgrade;
		}
		else
		{
			m_currentItem.showType = ShowItemType.MaxAvatar;
		}
	}

	/// <summary>
	/// Cached try data takes priority when it belongs to this avatar; otherwise the owned avatar's
	/// level is used, and 0 if the player has no such avatar.
	/// </summary>
	private int GetAvatarRealLevel(int avatarId)
	{
		CacheTryData cacheTryData = DataPool.Player.m_cacheTryData;
		if (cacheTryData.m_avatarID == avatarId)
		{
			return cacheTryData.TryPlayerLevel;
		}
		AvatarData avatar = DataPool.Player.GetAvatar(avatarId);
		if (avatar != null)
		{
			return avatar.Level;
		}
		return 0;
	}

	/// <summary>
	/// Picks an offer in tiers, stopping at the first tier that yields anything: unlocks for the
	/// chosen avatar, then its upgrades, then the same two steps for the other used avatar, then
	/// every locked or below-max item in the game, then weapon upgrades, and last a random
	/// max-level look.
	/// </summary>
	private void GetWinLoseRandomShowItem()
	{
		m_itemList.Clear();
		// Expects at least one used avatar, since usedAvatar[0] throws ArgumentOutOfRangeException
		// on an empty list.
		List<int> usedAvatar = SingletonBehaviour<DataPool>.Instance.playerUnit.m_usedAvatar;
		int avatarId;
		if (usedAvatar.Count > 1)
		{
			AvatarData firstAvatar = DataPool.Player.GetAvatar(usedAvatar[0]);
			AvatarData secondAvatar = DataPool.Player.GetAvatar(usedAvatar[1]);
			// Keeps the avatar with the higher combat power; on a tie the comparison is false, so
			// the second avatar wins.
			avatarId = ((!(firstAvatar.GetCombatPower() > secondAvatar.GetCombatPower())) ? secondAvatar.ID : firstAvatar.ID);
		}
		else
		{
			avatarId = usedAvatar[0];
		}
		// In this tier the wing and weapon entries carry the avatar's id, since wings and weapons
		// here belong to that avatar.
		if (!DataPool.IsWingUnlocked(avatarId))
		{
			ShowItemStruck item = default(ShowItemStruck);
			item.id = avatarId;
			item.showType = ShowItemType.WingUnlock;
			item.type = ItemType.Wing;
			m_itemList.Add(item);
		}
		if (!DataPool.IsWeaponUnlocked(avatarId))
		{
			ShowItemStruck item2 = default(ShowItemStruck);
			item2.id = avatarId;
			item2.showType = ShowItemType.WeaponUnlock;
			item2.type = ItemType.Weapon;
			m_itemList.Add(item2);
		}
		if (m_itemList.Count > 0)
		{
			// Random.Range(0, 100) on ints gives 0..99, folded onto the list by modulo; with 3
			// candidates a roll of 73 gives 73 % 3 = 1, the second entry.
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		// Reached only when the chosen avatar's wing and weapon are both unlocked; item3 leaves
		// type at its default, which is Avatar, the value the upgrade needs.
		if (!DataPool.IsAvatarMaxLevel(avatarId))
		{
			ShowItemStruck item3 = default(ShowItemStruck);
			item3.id = avatarId;
			item3.showType = ShowItemType.AvatarUpgrade;
			m_itemList.Add(item3);
		}
		if (!DataPool.IsWingMaxLevel(avatarId))
		{
			ShowItemStruck item4 = default(ShowItemStruck);
			item4.id = avatarId;
			item4.showType = ShowItemType.WingUpgrade;
			item4.type = ItemType.Wing;
			m_itemList.Add(item4);
		}
		if (m_itemList.Count > 0)
		{
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		// With two used avatars, switches to whichever one was not chosen above and repeats the
		// unlock and upgrade tiers for it.
		if (usedAvatar.Count > 1)
		{
			avatarId = ((usedAvatar[0] != avatarId) ? usedAvatar[0] : usedAvatar[1]);
			if (!DataPool.IsWingUnlocked(avatarId))
			{
				ShowItemStruck item5 = default(ShowItemStruck);
				item5.id = avatarId;
				item5.showType = ShowItemType.WingUnlock;
				item5.type = ItemType.Wing;
				m_itemList.Add(item5);
			}
			if (!DataPool.IsWeaponUnlocked(avatarId))
			{
				ShowItemStruck item6 = default(ShowItemStruck);
				item6.id = avatarId;
				item6.showType = ShowItemType.WeaponUnlock;
				item6.type = ItemType.Weapon;
				m_itemList.Add(item6);
			}
			if (m_itemList.Count > 0)
			{
				m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
				return;
			}
			if (!DataPool.IsAvatarMaxLevel(avatarId))
			{
				ShowItemStruck item7 = default(ShowItemStruck);
				item7.id = avatarId;
				item7.showType = ShowItemType.AvatarUpgrade;
				m_itemList.Add(item7);
			}
			if (!DataPool.IsWingMaxLevel(avatarId))
			{
				ShowItemStruck item8 = default(ShowItemStruck);
				item8.id = avatarId;
				item8.showType = ShowItemType.WingUpgrade;
				item8.type = ItemType.Wing;
				m_itemList.Add(item8);
			}
			if (m_itemList.Count > 0)
			{
				m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
				return;
			}
		}
		// Falls back to the whole game's locked and below-max avatars, wings and weapons in one
		// pool, so a longer list gets picked more often.
		List<int> lockedAvatarIDs = DataPool.GetLockedAvatarIDs();
		List<int> lockedWingIDs = DataPool.GetLockedWingIDs();
		List<int> lockedWeaponIDs = DataPool.GetLockedWeaponIDs();
		List<int> notMaxLevelAvatarIDs = DataPool.GetNotMaxLevelAvatarIDs();
		List<int> notMaxWingIDs = DataPool.GetNotMaxWingIDs();
		m_itemList.AddRange(GetItemStrucks(lockedAvatarIDs, ShowItemType.AvatarUnlock, ItemType.Avatar));
		m_itemList.AddRange(GetItemStrucks(lockedWingIDs, ShowItemType.WingUnlock, ItemType.Wing));
		m_itemList.AddRange(GetItemStrucks(lockedWeaponIDs, ShowItemType.WeaponUnlock, ItemType.Weapon));
		m_itemList.AddRange(GetItemStrucks(notMaxLevelAvatarIDs, ShowItemType.AvatarUpgrade, ItemType.Avatar));
		m_itemList.AddRange(GetItemStrucks(notMaxWingIDs, ShowItemType.WingUpgrade, ItemType.Wing));
		if (m_itemList.Count > 0)
		{
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		// Weapon upgrades are offered only when nothing else in the game is locked or below max.
		lockedWeaponIDs = DataPool.GetNotMaxWeaponIDs();
		m_itemList.AddRange(GetItemStrucks(lockedWeaponIDs, ShowItemType.WeaponUpgrade, ItemType.Weapon));
		if (m_itemList.Count > 0)
		{
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		// Nothing left to offer: a roll of 42 gives id 42 % 5 + 1 = 3, so the id is always 1..5;
		// with showType MaxAvatar, ShowItem draws the avatar with that id whatever type is rolled.
		m_currentItem.id = UnityEngine.Random.Range(0, 100) % 5 + 1;
		m_currentItem.type = (ItemType)(UnityEngine.Random.Range(0, 100) % 3);
		m_currentItem.showType = ShowItemType.MaxAvatar;
	}

	/// <summary>
	/// Wraps each id in a new struct with the same showType and type, keeping the order of idList;
	/// an empty list gives an empty result.
	/// </summary>
	private List<ShowItemStruck> GetItemStrucks(List<int> idList, ShowItemType showType, ItemType itemType)
	{
		List<ShowItemStruck> list = new List<ShowItemStruck>();
		for (int i = 0; i < idList.Count; i++)
		{
			list.Add(new ShowItemStruck
			{
				id = idList[i],
				showType = showType,
				type = itemType
			});
		}
		return list;
	}

	private void GetWinRandomShowItem()
	{
		m_itemList.Clear();
		List<int> lockedAvatarIDs = DataPool.GetLockedAvatarIDs();
		List<int> lockedWingIDs = DataPool.GetLockedWingIDs();
		List<int> lockedWeaponIDs = DataPool.GetLockedWeaponIDs();
		AddToRandomList(lockedAvatarIDs, ItemType.Avatar, ShowItemType.AvatarUnlock);
		AddToRandomList(lockedWingIDs, ItemType.Wing, ShowItemType.WingUnlock);
		AddToRandomList(lockedWeaponIDs, ItemType.Weapon, ShowItemType.WeaponUnlock);
		if (m_itemList.Count > 0)
		{
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		lockedAvatarIDs = DataPool.GetNotMaxLevelAvatarIDs();
		lockedWingIDs = DataPool.GetNotMaxWingIDs();
		lockedWeaponIDs = DataPool.GetNotMaxWeaponIDs();
		AddToRandomList(lockedAvatarIDs, ItemType.Avatar, ShowItemType.AvatarUpgrade);
		AddToRandomList(lockedWingIDs, ItemType.Wing, ShowItemType.WingUpgrade);
		AddToRandomList(lockedWeaponIDs, ItemType.Weapon, ShowItemType.WeaponUpgrade);
		if (m_itemList.Count > 0)
		{
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		m_currentItem.id = UnityEngine.Random.Range(0, 100) % 5 + 1;
		m_currentItem.type = ItemType.Avatar;
		m_currentItem.showType = ShowItemType.MaxAvatar;
	}

	private void AddToRandomList(List<int> list, ItemType itemType, ShowItemType showType)
	{
		for (int i = 0; i < list.Count; i++)
		{
			m_itemList.Add(new ShowItemStruck
			{
				id = list[i],
				type = itemType,
				showType = showType
			});
		}
	}

	private void GetLoseRandomShowItem()
	{
		m_itemList.Clear();
		List<int> notMaxLevelAvatarIDs = null;
		List<int> notMaxWingIDs = null;
		List<int> lockedWeaponIDs = DataPool.GetLockedWeaponIDs();
		if (lockedWeaponIDs.Count > 0)
		{
			AddToRandomList(lockedWeaponIDs, ItemType.Weapon, ShowItemType.WeaponUnlock);
		}
		else
		{
			notMaxWingIDs = DataPool.GetLockedWingIDs();
			notMaxLevelAvatarIDs = DataPool.GetLockedAvatarIDs();
			AddToRandomList(notMaxWingIDs, ItemType.Wing, ShowItemType.WingUnlock);
			AddToRandomList(notMaxLevelAvatarIDs, ItemType.Avatar, ShowItemType.AvatarUnlock);
		}
		if (m_itemList.Count > 0)
		{
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		lockedWeaponIDs = DataPool.GetNotMaxWeaponIDs();
		if (lockedWeaponIDs.Count > 0)
		{
			AddToRandomList(lockedWeaponIDs, ItemType.Weapon, ShowItemType.WeaponUpgrade);
		}
		else
		{
			notMaxLevelAvatarIDs = DataPool.GetNotMaxLevelAvatarIDs();
			notMaxWingIDs = DataPool.GetNotMaxWingIDs();
			AddToRandomList(notMaxWingIDs, ItemType.Wing, ShowItemType.WingUpgrade);
			AddToRandomList(notMaxLevelAvatarIDs, ItemType.Avatar, ShowItemType.AvatarUpgrade);
		}
		if (m_itemList.Count > 0)
		{
			m_currentItem = m_itemList[UnityEngine.Random.Range(0, 100) % m_itemList.Count];
			return;
		}
		m_currentItem.id = UnityEngine.Random.Range(0, 100) % 5 + 1;
		m_currentItem.type = ItemType.Avatar;
		m_currentItem.showType = ShowItemType.MaxAvatar;
	}

	private void GetRandomShowItem()
	{
	}

	/// <summary>
	/// Redraws the whole panel from m_currentItem; UpdatePrice runs first because it sets price
	/// visibility, and the toggles below only add the buttons and models.
	/// </summary>
	private void ShowItem()
	{
		UpdatePrice();
		// The buy root is shown only for the three unlock states; the upgrade buttons are toggled
		// on their own parents below.
		buyBtnRoot.SetActive(m_currentItem.showType == ShowItemType.AvatarUnlock || m_currentItem.showType == ShowItemType.WingUnlock || m_currentItem.showType == ShowItemType.WeaponUnlock);
		buyAvatarBtn.transform.parent.gameObject.SetActive(m_currentItem.showType == ShowItemType.AvatarUnlock);
		buyWingBtn.transform.parent.gameObject.SetActive(m_currentItem.showType == ShowItemType.WingUnlock);
		buyWeaponBtn.transform.parent.gameObject.SetActive(m_currentItem.showType == ShowItemType.WeaponUnlock);
		// Avatar and wing upgrades share the one-key level-up button; weapon upgrades use the
		// strengthen button.
		oneKeyLevelupBtn.transform.parent.gameObject.SetActive(m_currentItem.showType == ShowItemType.AvatarUpgrade || m_currentItem.showType == ShowItemType.WingUpgrade);
		oneKeyStrengthenBtn.transform.parent.gameObject.SetActive(m_currentItem.showType == ShowItemType.WeaponUpgrade);
		maxLevelSprite.gameObject.SetActive(m_currentItem.showType == ShowItemType.MaxAvatar);
		avatarRoot.gameObject.SetActive(m_currentItem.showType == ShowItemType.AvatarUnlock || m_currentItem.showType == ShowItemType.AvatarUpgrade || m_currentItem.showType == ShowItemType.MaxAvatar);
		wingRoot.gameObject.SetActive(m_currentItem.showType == ShowItemType.WingUnlock || m_currentItem.showType == ShowItemType.WingUpgrade);
		weaponRoot.gameObject.SetActive(m_currentItem.showType == ShowItemType.WeaponUnlock || m_currentItem.showType == ShowItemType.WeaponUpgrade);
		// Hides every model in the group and then shows only the one for this id, so a model left
		// on from an earlier item never stays visible.
		if (m_currentItem.showType == ShowItemType.AvatarUnlock || m_currentItem.showType == ShowItemType.AvatarUpgrade || m_currentItem.showType == ShowItemType.MaxAvatar)
		{
			EnableGameObjects(avatars, false);
			// ids are 1-based, so id 3 shows avatars[2]; an id above the array length throws
			// IndexOutOfRangeException.
			avatars[m_currentItem.id - 1].gameObject.SetActive(true);
			itemTypeSprite.spriteName = "LabelXiYouBuJiang";
			int evaluate = SheetManager.AvatarBasic.FindByID(m_currentItem.id).Evaluate;
			rankSprite.spriteName = CommonFunc.GetEvaluateSpriteName(evaluate);
			rankBackgroundSprite.gameObject.SetActive(true);
		}
		else if (m_currentItem.showType == ShowItemType.WingUnlock || m_currentItem.showType == ShowItemType.WingUpgrade)
		{
			EnableGameObjects(wings, false);
			wings[m_currentItem.id - 1].gameObject.SetActive(true);
			itemTypeSprite.spriteName = "LabelJieSuanZhanChi";
			// The rank comes from the wing row at DataPool.wingMaxLevel, so it shows the max-level
			// rating whatever the wing's current level.
			int evaluate2 = SheetManager.Wings.FindByAvatarID_Level(m_currentItem.id, DataPool.wingMaxLevel).iEvaluate;
			rankSprite.spriteName = CommonFunc.GetEvaluateSpriteName(evaluate2);
			rankBackgroundSprite.gameObject.SetActive(true);
		}
		else if (m_currentItem.showType == ShowItemType.WeaponUnlock || m_currentItem.showType == ShowItemType.WeaponUpgrade)
		{
			EnableGameObjects(weapons, false);
			weapons[m_currentItem.id - 1].gameObject.SetActive(true);
			itemTypeSprite.spriteName = "LabelWuQi";
			// Weapons show no rank, so the rank background is hidden, while avatar and wing
			// branches turn it back on.
			rankBackgroundSprite.gameObject.SetActive(false);
		}
		// Runs last so the buy button picks up its sprite after the buttons for this showType are
		// active.
		SetBillButtonType();
	}

	/// <summary>
	/// When CommonFunc.GetBillButtonType() returns 1 all three unlock buttons share one sprite;
	/// otherwise each uses its own, and MakePixelPerfect resizes the sprite to its new image.
	/// Upgrade and MaxAvatar states leave the sprites as they are.
	/// </summary>
	private void SetBillButtonType()
	{
		switch (m_currentItem.showType)
		{
		case ShowItemType.AvatarUnlock:
			buyAvatarBtnSprite.spriteName = ((CommonFunc.GetBillButtonType() != 1) ? "ButtonBuy" : "ButtonLingQu_1");
			buyAvatarBtnSprite.MakePixelPerfect();
			break;
		case ShowItemType.WingUnlock:
			buyWingBtnSprite.spriteName = ((CommonFunc.GetBillButtonType() != 1) ? "Buttonjuexing" : "ButtonLingQu_1");
			buyWingBtnSprite.MakePixelPerfect();
			break;
		case ShowItemType.WeaponUnlock:
			buyWeaponBtnSprite.spriteName = ((CommonFunc.GetBillButtonType() != 1) ? "ButtonEvolve" : "ButtonLingQu_1");
			buyWeaponBtnSprite.MakePixelPerfect();
			break;
		}
	}

	/// <summary>
	/// Sets every element of the array to the same active state; used to clear a model group before
	/// one model is turned on.
	/// </summary>
	private void EnableGameObjects(GameObject[] gameObjects, bool active)
	{
		int num = gameObjects.Length;
		for (int i = 0; i < num; i++)
		{
			gameObjects[i].gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Runs the CommonFunc purchase or upgrade that matches showType; MaxAvatar has no case, so a
	/// click in that state does nothing.
	/// </summary>
	private void OnBuyClick()
	{
		switch (m_currentItem.showType)
		{
		case ShowItemType.AvatarUnlock:
		{
			int shareBillType = ((!isWin) ? 11 : 12);
			// Passes OnBuyClick itself as the callback, and a return value of exactly 1 is handled
			// as an immediate success.
			int num = CommonFunc.BuyAvatar(m_currentItem.id, OnBuyClick, shareBillType);
			if (num == 1)
			{
				OnBuySuccess();
			}
			break;
		}
		case ShowItemType.AvatarUpgrade:
			// These four cases do not call OnBuySuccess here, so the panel changes only if
			// OnBuySuccess is called later from elsewhere.
			CommonFunc.OneKeyLevelupAvatar(m_currentItem.id);
			break;
		case ShowItemType.WingUnlock:
			CommonFunc.BuyWing(m_currentItem.id);
			break;
		case ShowItemType.WingUpgrade:
			CommonFunc.OneKeyLevelupWing(m_currentItem.id);
			break;
		case ShowItemType.WeaponUnlock:
			CommonFunc.BuyMoneyWeapon(m_currentItem.id);
			break;
		case ShowItemType.WeaponUpgrade:
		{
			// Like the avatar purchase, hands OnBuyClick over as the callback and moves to
			// OnBuySuccess only on a true result.
			bool flag = CommonFunc.OneKeyMoneyWeaponStrengthen(m_currentItem.id, OnBuyClick);
			if (flag)
			{
				OnBuySuccess();
			}
			break;
		}
		}
	}

	/// <summary>
	/// Applies a finished purchase: saves it through BattleManager, then either moves to the next
	/// state and redraws, or, when flag is set, freezes the panel in its max-level look.
	/// </summary>
	public void OnBuySuccess()
	{
		bool flag = false;
		// Runs before the switch so the sound is chosen from the showType that was just bought,
		// before an unlock turns into an upgrade.
		PlaySound();
		switch (m_currentItem.showType)
		{
		case ShowItemType.AvatarUnlock:
			Singleton<BattleManager>.Instance.SaveUnlockedTryAvatar(m_currentItem.id);
			// Runs after the save and works the new state out from player data, so the bought
			// avatar shows up as upgrade or max.
			SetAvatarItemState(m_currentItem.id);
			break;
		case ShowItemType.WingUnlock:
			Singleton<BattleManager>.Instance.SaveTryWing(m_currentItem.id);
			m_currentItem.showType = ShowItemType.WingUpgrade;
			break;
		case ShowItemType.WeaponUnlock:
			Singleton<BattleManager>.Instance.SaveTryWeapon(m_currentItem.id);
			m_currentItem.showType = ShowItemType.WeaponUpgrade;
			break;
		case ShowItemType.WeaponUpgrade:
		{
			Singleton<BattleManager>.Instance.SaveTryWeapon(m_currentItem.id);
			normalLevelupEffect.gameObject.SetActive(true);
			normalLevelupEffect.Stop();
			normalLevelupEffect.Play();
			// Reads the level saved just above; below DataPool.weaponMaxLevel the item stays on
			// WeaponUpgrade and ShowItem redraws the next price, at the max it freezes.
			int num = DataPool.Player.m_moneyWeaponLevel[m_currentItem.id - 1];
			if (num < DataPool.weaponMaxLevel)
			{
				m_currentItem.showType = ShowItemType.WeaponUpgrade;
			}
			else
			{
				flag = true;
			}
			UI_Hint.Show(CommonFunc.getCN("武器等级提升"), UI_Hint.IconType.None);
			break;
		}
		case ShowItemType.AvatarUpgrade:
			Singleton<BattleManager>.Instance.SaveTryAvatar(m_currentItem.id);
			LevelUpEffShow.Show(true);
			avatarLevelupEffect.gameObject.SetActive(true);
			avatarLevelupEffect.Stop();
			avatarLevelupEffect.Play();
			// Handled as final: after one avatar upgrade the panel switches to its max-level look
			// without checking the new level.
			flag = true;
			break;
		case ShowItemType.WingUpgrade:
			Singleton<BattleManager>.Instance.SaveTryWing(m_currentItem.id);
			normalLevelupEffect.gameObject.SetActive(true);
			normalLevelupEffect.Stop();
			normalLevelupEffect.Play();
			LevelUpEffShow.Show(true);
			flag = true;
			break;
		case ShowItemType.MaxAvatar:
			flag = true;
			break;
		}
		// The frozen look hides every buy and upgrade control and all price parts and shows the
		// max-level sprite, without calling ShowItem.
		if (flag)
		{
			buyBtnRoot.gameObject.SetActive(false);
			oneKeyLevelupBtn.transform.parent.gameObject.SetActive(false);
			oneKeyStrengthenBtn.transform.parent.gameObject.SetActive(false);
			priceLabel.gameObject.SetActive(false);
			priceTypeSprite.gameObject.SetActive(false);
			rmbPriceLabel.gameObject.SetActive(false);
			maxLevelSprite.gameObject.SetActive(true);
		}
		else
		{
			ShowItem();
		}
	}

	/// <summary>
	/// Finds the price and currency for the current state and turns the price parts on or off; flag
	/// is false once the item is already at its max level, which hides the price.
	/// </summary>
	private void UpdatePrice()
	{
		if (m_currentItem.showType == ShowItemType.MaxAvatar)
		{
			priceLabel.gameObject.SetActive(false);
			priceTypeSprite.gameObject.SetActive(false);
			rmbPriceLabel.gameObject.SetActive(false);
			return;
		}
		// num is the price, num2 the currency code (0, 1 or 2) and num3 the current level.
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		bool flag = false;
		switch (m_currentItem.showType)
		{
		case ShowItemType.AvatarUnlock:
			num = SheetManager.AvatarBasic.FindByID(m_currentItem.id).BuyPrice;
			num2 = SheetManager.AvatarBasic.FindByID(m_currentItem.id).BuyType;
			flag = true;
			break;
		case ShowItemType.AvatarUpgrade:
			num3 = GetAvatarRealLevel(m_currentItem.id);
			// A level of 0 or below is looked up as level 1; for example an avatar with no real
			// level, where GetAvatarRealLevel returns 0, is priced from its level 1 row.
			num = SheetManager.AvatarUpgrade.FindByAvatarID_Level(m_currentItem.id, (num3 <= 0) ? 1 : num3).OneKeyToMaxPrice;
			num2 = 2;
			flag = num3 < AvatarData.GetMaxLevel();
			break;
		case ShowItemType.WingUnlock:
			num3 = DataPool.Player.m_wingsLevel[m_currentItem.id - 1];
			num = SheetManager.Wings.FindByAvatarID_Level(m_currentItem.id, (num3 <= 0) ? 1 : num3).iRMB;
			num2 = 2;
			flag = true;
			break;
		case ShowItemType.WingUpgrade:
			num3 = DataPool.Player.m_wingsLevel[m_currentItem.id - 1];
			num = SheetManager.Wings.FindByAvatarID_Level(m_currentItem.id, (num3 <= 0) ? 1 : num3).iMaxRMB;
			num2 = 2;
			flag = num3 < DataPool.wingMaxLevel;
			break;
		case ShowItemType.WeaponUnlock:
			num3 = DataPool.Player.m_moneyWeaponLevel[m_currentItem.id - 1];
			num = SheetManager.WeaponConfig.FindByroleId_level_weaponType(m_currentItem.id, (num3 <= 0) ? 1 : num3, 2).RMB;
			num2 = 2;
			flag = true;
			break;
		case ShowItemType.WeaponUpgrade:
			num3 = DataPool.Player.m_moneyWeaponLevel[m_currentItem.id - 1];
			num = SheetManager.WeaponConfig.FindByroleId_level_weaponType(m_currentItem.id, (num3 <= 0) ? 1 : num3, 2).PetalNum;
			num2 = 1;
			flag = num3 < DataPool.weaponMaxLevel;
			break;
		}
		priceLabel.gameObject.SetActive(flag);
		priceTypeSprite.gameObject.SetActive(flag);
		rmbPriceLabel.gameObject.SetActive(flag);
		if (!flag)
		{
			return;
		}
		// Currency code 2 shows rmbPriceLabel with a suffix and no icon; any other code shows the
		// plain number in priceLabel next to an icon.
		if (num2 == 2)
		{
			priceLabel.gameObject.SetActive(false);
			rmbPriceLabel.gameObject.SetActive(true);
			rmbPriceLabel.text = num + "元";
		}
		else
		{
			priceLabel.gameObject.SetActive(true);
			rmbPriceLabel.gameObject.SetActive(false);
			priceLabel.text = num.ToString();
		}
		priceTypeSprite.gameObject.SetActive(num2 != 2);
		if (num2 != 2)
		{
			// Code 0 picks the gold icon and any other non-2 code picks the diamond icon, so a
			// weapon upgrade (code 1) shows a diamond.
			priceTypeSprite.spriteName = ((num2 == 0) ? "IconGold" : "IconDiamond");
		}
	}

	/// <summary>
	/// Picks the unlock sound from the id and the unlock type; each value equals the matching
	/// *_UNLOCK_AUDIO_ID constant above, for example id 1 with AvatarUnlock gives the same value as
	/// AVATAR_1_UNLOCK_AUDIO_ID.
	/// </summary>
	private void PlaySound()
	{
		int num = 0;
		switch (m_currentItem.id)
		{
		case 1:
			if (m_currentItem.showType == ShowItemType.AvatarUnlock)
			{
				num = 604;
			}
			else if (m_currentItem.showType == ShowItemType.WingUnlock)
			{
				num = 504;
			}
			else if (m_currentItem.showType == ShowItemType.WeaponUnlock)
			{
				num = 704;
			}
			break;
		case 2:
			if (m_currentItem.showType == ShowItemType.AvatarUnlock)
			{
				num = 602;
			}
			else if (m_currentItem.showType == ShowItemType.WingUnlock)
			{
				num = 502;
			}
			else if (m_currentItem.showType == ShowItemType.WeaponUnlock)
			{
				num = 702;
			}
			break;
		case 3:
			if (m_currentItem.showType == ShowItemType.AvatarUnlock)
			{
				num = 603;
			}
			else if (m_currentItem.showType == ShowItemType.WingUnlock)
			{
				num = 503;
			}
			else if (m_currentItem.showType == ShowItemType.WeaponUnlock)
			{
				num = 703;
			}
			break;
		case 4:
			if (m_currentItem.showType == ShowItemType.AvatarUnlock)
			{
				num = 601;
			}
			else if (m_currentItem.showType == ShowItemType.WingUnlock)
			{
				num = 501;
			}
			else if (m_currentItem.showType == ShowItemType.WeaponUnlock)
			{
				num = 701;
			}
			break;
		case 5:
			if (m_currentItem.showType == ShowItemType.AvatarUnlock)
			{
				num = 605;
			}
			else if (m_currentItem.showType == ShowItemType.WingUnlock)
			{
				num = 505;
			}
			else if (m_currentItem.showType == ShowItemType.WeaponUnlock)
			{
				num = 705;
			}
			break;
		}
		// ids outside 1..5 and any upgrade or MaxAvatar state leave num at 0, so no sound plays.
		if (num > 0)
		{
			AudioManager.Play(num);
		}
	}
}
