/*
 * Runs the level-clear screen. Init rolls the level's drop rewards, picks the item offer that
 * panel shows (a guide-driven avatar or wing, otherwise a random item) and sets the bottom
 * buttons. After the panel's move animation ends, OnPanelMoveFinished waits PanelFinishDelay, then
 * fills the reward icons, marks stars and saves rewards. Stars and then icons are revealed one at
 * a time through coroutine chains, and the next-level and main-menu buttons appear only when the
 * chain ends. Both buttons lead into BackToMenu, which records the battle result and changes scene
 * once, guarded by CoolDow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VeldaRel.ArmourWarrior;
using UnityEngine;

public class UI_LevelSuccessPanel : UI_BasePanel
{
	public ShowItemPanel panel;

	/// <summary>
	/// Indexed in parallel with the LevelsStar rows of the current level, so a level with more rows
	/// than entries here throws out of range in SetStars.
	/// </summary>
	public UnlockStarComponent[] stars;

	/// <summary>
	/// Reward icon slots, hidden in Awake and revealed one per step by PlayItemAni.
	/// </summary>
	public SimpleItemIcon[] items;

	public UIButton nextLevelBtn;

	public UIButton mainMenuBtn;

	public GameObject Level3_WingTip;

	public GameObject Level4_AvatarTip;

	public float PanelFinishDelay = 0.5f;

	public float StarAniDuration = 1f;

	public float ItemAniDuration = 1f;

	private int m_currentLevel;

	/// <summary>
	/// Cleared on each Init; holds one entry per distinct type and id pair.
	/// </summary>
	private List<WealthData> m_rewardList = new List<WealthData>();

	/// <summary>
	/// Set by ShowReward to the smaller of the reward count and the slot count.
	/// </summary>
	private int m_rewardNum;

	/// <summary>
	/// Index of the next icon slot to reveal.
	/// </summary>
	private int m_itemCount;

	private List<int> m_pickUpItemList;

	/// <summary>
	/// Never reset here, so the level 104 avatar tip shows at most once per panel instance.
	/// </summary>
	private bool isUnlocked = false;

	public GameObject m_bottomBtns;

	/// <summary>
	/// Set when BackToMenu starts the scene change and never cleared here, so later clicks do
	/// nothing.
	/// </summary>
	private bool CoolDow = false;

	private void Awake()
	{
		EventDelegate.Add(this.nextLevelBtn.onClick, new EventDelegate.Callback(this.OnNextLevelClick));
		EventDelegate.Add(this.mainMenuBtn.onClick, new EventDelegate.Callback(this.OnMainmenuClick));
		for (int i = 0; i < this.items.Length; i++)
		{
			this.items[i].gameObject.SetActive(false);
		}
		this.nextLevelBtn.gameObject.SetActive(false);
		this.mainMenuBtn.gameObject.SetActive(false);
	}

	public override void Show()
	{
		base.gameObject.SetActive(true);
	}

	public override void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public override void Refresh()
	{
	}

	private void OnDestroy()
	{
		base.StopAllCoroutines();
	}

	public void Init(int currentLevel, List<int> pickupItemList)
	{
		// WaitForSeconds uses scaled time, so the delay coroutines below would never finish if the
		// battle left timeScale at 0.
		Time.timeScale = 1f;
		this.Show();
		this.m_currentLevel = currentLevel;
		this.m_pickUpItemList = pickupItemList;
		this.m_rewardList.Clear();
		// Rewards are rolled here but only displayed and saved later, in DelayAndPlay.
		this.AddLevelCompletedReward(this.m_currentLevel);
		this.nextLevelBtn.gameObject.SetActive(false);
		this.mainMenuBtn.gameObject.SetActive(false);
		this.panel.isWin = true;
		this.HideAllTips();
		// Before L4_Beg mode, the bottom buttons show only when OpenOneYuanGift is non-zero; from
		// that mode on they always show.
		if (Singleton<BattleManager>.Instance.Mode < BattleMode.L4_Beg)
		{
			if (SingletonEx<PopupGiftPakegeManage>.Instance.OpenOneYuanGift == 0)
			{
				this.m_bottomBtns.gameObject.SetActive(false);
			}
			else
			{
				this.m_bottomBtns.gameObject.SetActive(true);
			}
		}
		else
		{
			this.m_bottomBtns.gameObject.SetActive(true);
		}
		// On level 102, an unowned or trial-only avatar 1 is forced as the offer. The exception is a
		// trial used once that still has duration left. The early return skips the normal offer
		// choice.
		if (this.m_currentLevel == 102 && !PlayerGuideControler.IsStepDone(eGuideStep.STEP_6))
		{
			AvatarData avatar = DataPool.Player.GetAvatar(1);
			if (avatar == null || avatar.isTryAvatar)
			{
				bool flag = true;
				CacheTryData cacheTryData = DataPool.Player.m_cacheTryData;
				if (cacheTryData.m_avatarID == 1)
				{
					// A cached trial of avatar 1 blocks the forced offer only while it has tries
					// left.
					flag = (cacheTryData.m_tryLeaveTimes <= 0);
				}
				if (flag)
				{
					this.ForceShowKapoAvatar();
					return;
				}
			}
			else
			{
				// Avatar 1 is really owned, so step 6 is marked done and level 102 skips this
				// branch from then on.
				PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_6);
			}
		}
		// Offer choice: guide step 4 forces a wing offer, level 104 offers avatar 5 while it is
		// locked, and every other case gets a random item.
		eGuideStep guideStep = PlayerGuideControler.CheckUIGuideStep();
		if (guideStep == eGuideStep.STEP_4)
		{
			this.ForceShowWingItem();
		}
		else if (this.m_currentLevel == 104)
		{
			if (!DataPool.IsAvatarUnlocked(5))
			{
				this.panel.InitItem(5, ShowItemPanel.ShowItemType.AvatarUnlock, ShowItemPanel.ItemType.Avatar);
				if (!this.isUnlocked)
				{
					this.isUnlocked = true;
					this.ShowAvatarTip();
				}
			}
			else
			{
				this.panel.InitRandomItem();
			}
		}
		else
		{
			this.panel.InitRandomItem();
		}
	}

	private void ShowWingTip()
	{
		this.Level3_WingTip.SetActive(true);
		this.Level4_AvatarTip.SetActive(false);
	}

	private void ShowAvatarTip()
	{
		this.Level4_AvatarTip.SetActive(true);
		this.Level3_WingTip.SetActive(false);
	}

	private void HideAllTips()
	{
		this.Level4_AvatarTip.SetActive(false);
		this.Level3_WingTip.SetActive(false);
	}

	public void OnPanelMoveFinished()
	{
		// Starts the reward sequence once the panel's move animation has finished.
		base.StartCoroutine(this.DelayAndPlay());
	}

	private IEnumerator DelayAndPlay()
	{
		yield return new WaitForSeconds(this.PanelFinishDelay);
		this.ShowReward();
		this.SetStars();
		// ShowReward must come before SetStars, because when no star needs animating SetStars goes
		// straight on to PlayItemAni, which reads m_rewardNum.
		this.SaveReward();
	}

	public void OnBuySuccess()
	{
		this.panel.OnBuySuccess();
	}

	/// <summary>
	/// Marks each star row as earned when the pickup list holds that row's levelID value, then
	/// passes the row's reword value to the star.
	/// </summary>
	private void SetStars()
	{
		int num = 0;
		List<SheetManager.LevelsStarRow> list = SheetManager.LevelsStar.FindByLevelID(this.m_currentLevel);
		for (int i = 0; i < list.Count; i++)
		{
			bool flag = false;
			for (int j = 0; j < this.m_pickUpItemList.Count; j++)
			{
				if (this.m_pickUpItemList[j] == list[i].levelID)
				{
					flag = true;
					num++;
					break;
				}
			}
			this.stars[i].SetStar(flag, list[i].reword);
		}
		this.PlayStarAni();
	}

	/// <summary>
	/// Animates the first unlocked star not yet shown and calls itself again after StarAniDuration.
	/// The chain moves on only once every unlocked star reports haveShowed; it then resets
	/// m_itemCount and starts the icon chain.
	/// </summary>
	public void PlayStarAni()
	{
		for (int i = 0; i < this.stars.Length; i++)
		{
			if (this.stars[i].isUnlocked && !this.stars[i].haveShowed)
			{
				this.stars[i].PlayAni();
				base.StartCoroutine(this.PlayStarAniAgain());
				return;
			}
		}
		this.m_itemCount = 0;
		this.PlayItemAni();
	}

	private IEnumerator PlayStarAniAgain()
	{
		yield return new WaitForSeconds(this.StarAniDuration);
		this.PlayStarAni();
	}

	/// <summary>
	/// Reveals one slot, then waits ItemAniDuration. With 2 rewards and 4 slots, slot 0 and slot 1
	/// appear a second apart, and the buttons follow one second later. It also stops early when the
	/// slot is already active, as after a second Init on the same panel.
	/// </summary>
	private void PlayItemAni()
	{
		if (this.m_itemCount >= this.m_rewardNum)
		{
			this.OnItemAniCompleted();
			return;
		}
		if (this.items[this.m_itemCount].gameObject.activeSelf)
		{
			this.OnItemAniCompleted();
			return;
		}
		this.items[this.m_itemCount].gameObject.SetActive(true);
		this.m_itemCount++;
		base.StartCoroutine(this.PlayItemAniAgain());
	}

	/// <summary>
	/// At guide steps 7 and 10 only the main-menu button shows, centered; otherwise it moves left
	/// to sit beside the next-level button.
	/// </summary>
	private void OnItemAniCompleted()
	{
		if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_7 || PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_10)
		{
			this.mainMenuBtn.transform.localPosition = new Vector3(0f, -337f, 0f);
			this.nextLevelBtn.gameObject.SetActive(false);
			this.mainMenuBtn.gameObject.SetActive(true);
		}
		else
		{
			this.mainMenuBtn.transform.localPosition = new Vector3(-116.2f, -337f, 0f);
			this.nextLevelBtn.gameObject.SetActive(true);
			this.mainMenuBtn.gameObject.SetActive(true);
		}
	}

	private IEnumerator PlayItemAniAgain()
	{
		yield return new WaitForSeconds(this.ItemAniDuration);
		this.PlayItemAni();
	}

	private void AddLevelCompletedReward(int levelID)
	{
		SheetManager.FoePointRow row = SheetManager.FoePoint.FindByID(levelID);
		// The four comma-separated columns are parallel by index: chanceItemType gives the type,
		// chanceItem the id and chanceNumber the amount. The loop follows the chance column, so a shorter column
		// throws out of range, and a non-numeric entry makes Parse throw.
		SheetManager.AwordRow row2 = SheetManager.Aword.FindByID(row.dropID);
		string[] array = row2.chanceItemType.Split(new char[]
		{
			','
		}, StringSplitOptions.RemoveEmptyEntries);
		string[] array2 = row2.chanceItem.Split(new char[]
		{
			','
		}, StringSplitOptions.RemoveEmptyEntries);
		string[] array3 = row2.chanceNumber.Split(new char[]
		{
			','
		}, StringSplitOptions.RemoveEmptyEntries);
		string[] array4 = row2.chance.Split(new char[]
		{
			','
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < array4.Length; i++)
		{
			// Each chance entry is rolled on its own, so any number of drops, including none, can
			// result; a chance of 0.3 drops when the roll is at most 0.3.
			float num = UnityEngine.Random.Range(0f, 1f);
			if (num <= float.Parse(array4[i], System.Globalization.CultureInfo.InvariantCulture))
			{
				this.AddToRewardList(int.Parse(array2[i]), int.Parse(array3[i]), int.Parse(array[i]));
			}
		}
	}

	/// <summary>
	/// Merges by type and id: adding 5 and then 3 of the same item leaves one entry of 8. The
	/// merged value is written back at its index.
	/// </summary>
	private void AddToRewardList(int itemID, int itemNum, int itemType)
	{
		WealthData empty = WealthData.GetEmpty();
		int num = -1;
		for (int i = 0; i < this.m_rewardList.Count; i++)
		{
			if ((int)this.m_rewardList[i].m_type == itemType)
			{
				if (this.m_rewardList[i].m_id == itemID)
				{
					num = i;
					empty = this.m_rewardList[i];
					break;
				}
			}
		}
		empty.m_id = itemID;
		empty.m_type = (WealthData.Type)itemType;
		empty.m_number += itemNum;
		if (num >= 0)
		{
			this.m_rewardList[num] = empty;
		}
		else
		{
			this.m_rewardList.Add(empty);
		}
	}

	private void SaveReward()
	{
		// Exp rewards go in full to each battle avatar; other rewards are added once, with avatar
		// 0.
		List<int> pickUpItemAvatarID = Singleton<BattleManager>.Instance.m_battleAvatarID;
		for (int i = 0; i < this.m_rewardList.Count; i++)
		{
			if (this.m_rewardList[i].m_type != WealthData.Type.Exp)
			{
				DataPool.Player.AddWealth(this.m_rewardList[i], AnalyzeType.Unknow, 0);
			}
			else
			{
				for (int j = 0; j < pickUpItemAvatarID.Count; j++)
				{
					DataPool.Player.AddWealth(this.m_rewardList[i], AnalyzeType.Unknow, pickUpItemAvatarID[j]);
				}
			}
		}
	}

	private void ShowReward()
	{
		// Rewards beyond the slot count are not displayed, but SaveReward still grants them.
		this.m_rewardNum = Mathf.Min(this.m_rewardList.Count, this.items.Length);
		int num;
		for (num = 0; num < this.m_rewardNum; num++)
		{
			this.items[num].SetIcon(this.m_rewardList[num]);
		}
	}

	private void OnNextLevelClick()
	{
		// Clicks are ignored while a recharge is in progress.
		if (SingletonBehaviour<DataPool>.Instance.m_isRecharging)
		{
			return;
		}
		SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.SelectLevel;
		SingletonBehaviour<DataPool>.Instance.m_backToMenuType = DataPool.BackToMenuType.LevelChoice;
		this.BackToMenu();
		UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).ShowNextLevel();
		SingletonBehaviour<DataPool>.Instance.NextLevel = true;
	}

	private void OnMainmenuClick()
	{
		if (SingletonBehaviour<DataPool>.Instance.m_isRecharging)
		{
			return;
		}
		// Both guide steps are checked in turn, so leaving by the main menu completes whichever of
		// step 7 or step 10 is current.
		if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_7)
		{
			PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_7);
		}
		if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_10)
		{
			PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_10);
		}
		SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.MainMenu;
		SingletonBehaviour<DataPool>.Instance.m_backToMenuType = DataPool.BackToMenuType.AvatarChoice;
		this.BackToMenu();
		SingletonBehaviour<DataPool>.Instance.FromUI = NodeType.Clearing;
	}

	private void BackToMenu()
	{
		if (this.CoolDow)
		{
			return;
		}
		// Recorded as a win unless BattleManager.Result is false.
		Singleton<BattleManager>.Instance.IsSuccess = EBattleState.IsWin;
		if (!Singleton<BattleManager>.Instance.Result)
		{
			Singleton<BattleManager>.Instance.IsSuccess = EBattleState.isLose;
		}
		this.CoolDow = true;
		SingletonBehaviour<SceneSwitch>.Instance.ChangeScene(new PreloadSceneData(4, null, false, 0), true);
		SingletonBehaviour<DataPool>.Instance.FromUI = NodeType.Clearing;
	}

	/// <summary>
	/// Offers the wing of the first battle avatar whose wing is locked. The tip depends on the
	/// static UI_LevelFailPanel.isShowed, so it appears once across both panels. An id of 0 counts
	/// as no candidate and falls back to a random item.
	/// </summary>
	private void ForceShowWingItem()
	{
		ShowItemPanel.ShowItemStruck showItemStruck = new ShowItemPanel.ShowItemStruck();
		List<int> pickUpItemAvatarID = Singleton<BattleManager>.Instance.m_battleAvatarID;
		for (int i = 0; i < pickUpItemAvatarID.Count; i++)
		{
			if (!DataPool.IsWingUnlocked(pickUpItemAvatarID[i]))
			{
				showItemStruck.id = pickUpItemAvatarID[i];
				showItemStruck.type = ShowItemPanel.ItemType.Wing;
				showItemStruck.showType = ShowItemPanel.ShowItemType.WingUnlock;
				if (!UI_LevelFailPanel.isShowed)
				{
					this.ShowWingTip();
					UI_LevelFailPanel.isShowed = true;
					break;
				}
				break;
			}
		}
		if (showItemStruck.id > 0)
		{
			this.panel.InitItem(showItemStruck);
		}
		else
		{
			this.panel.InitRandomItem();
		}
	}

	private void ForceShowKapoAvatar()
	{
		this.panel.InitItem(1, ShowItemPanel.ShowItemType.AvatarUnlock, ShowItemPanel.ItemType.Avatar);
		// Marking step 6 done stops level 102 from forcing this offer again.
		PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_6);
	}
}
