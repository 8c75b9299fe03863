/*
 * Shows a sliding panel that recommends either the current avatar's super weapon or its wing and
 * lets the player buy or upgrade it. Show resolves the avatar from the avatar-choice panel, tweens
 * the body in and calls RecommendViewShow, which picks the item, sets exactly one of four check
 * flags and renders it through ShowSuperWeapon or ShowWing. CheckButtonOnClick then dispatches on
 * those flags to a purchase or upgrade method. The success handlers call RecommendViewShow again.
 * Because isReturn is then true, the same item type is re-rendered with fresh flags instead of a
 * new pick. Hide tweens the body out, and AnimationEnd deactivates the panel and returns to avatar
 * choice.
 */
using System;
using System.Security.Cryptography;
using VeldaRel;
using VeldaRel.ArmourWarrior;
using UnityEngine;
using Object = UnityEngine.Object;

public class RecommendViewScript : MonoBehaviour
{
    [NonSerialized]
    public UI_AvatarChoicePanel avatarChoicePanel;
	public GameObject viewBody;
	public GameObject pre_effectLevelUp;
    public UIButton startFight;
    public UILabel spendText;
    public GameObject spendImg;
	public GameObject btnBuy;
    public GameObject btnLevelUp;
    public GameObject maxLevelImg;
    public GameObject oneKeyToMax;
	public GameObject getButton;

    /// <summary>
    /// Level 0 in the player's per-avatar level arrays means not owned; these record ownership for
    /// the current pick.
    /// </summary>
    private bool havePurchasedWeapon = false;
    private bool havePurchasedWing = false;

    public UIButton backBtn;
	public UIButton checkBtn;

	public UISprite itemIcon;
    public UISprite wingName;
    public UISprite weaponName;
	public GameObject itemLevel;
	public UILabel currentLv;
	public UILabel valueHP;
	public UILabel valueDEN;
	public UILabel valueATT;
	public UILabel valueCRI;

	public GameObject wingMode;
	public GameObject weaponMode;
    public bool isMain;

    /// <summary>
    /// Holds the gift-buttons transform found in ClickToStartFight.
    /// </summary>
    private Transform tempTopRoot;

	[NonSerialized]
	public bool isWeaponLevelMax = false;
	[NonSerialized]
	public bool isWingLevelMax = false;

	[NonSerialized]
	public bool isCheckToBuyWeapon = false;
	[NonSerialized]
	public bool isCheckToBuyWing = false;
	[NonSerialized]
	public bool isCheckToLevelUpWeapon = false;
	[NonSerialized]
	public bool isCheckToLevelUpWing = false;
	/// <summary>
	/// Set by the show and hide tweens and read in AnimationEnd to tell a finished slide-in from a
	/// finished slide-out.
	/// </summary>
	[NonSerialized]
	public bool isShow = false;
	/// <summary>
	/// False means the next RecommendViewShow makes a fresh choice; true means it keeps the current
	/// isWeapon and only recomputes flags. Show and Hide both reset it to false.
	/// </summary>
	[NonSerialized]
	public bool isReturn = false;
	/// <summary>
	/// Which item the panel currently shows: true for the super weapon, false for the wing.
	/// </summary>
	[NonSerialized]
	public bool isWeapon = false;

	/// <summary>
	/// Avatar ids are 1-based; every level-array lookup uses avatarNumber - 1.
	/// </summary>
	private int avatarNumber;

    /// <summary>
    /// Horizontal slide distance: the body travels between x = 354 and x = 954.
    /// </summary>
    private float viewMoveOffset = 600f;

    /// <summary>
    /// 显示推荐界面
    /// </summary>
    public void Show()
    {
        avatarChoicePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
        avatarNumber = avatarChoicePanel.currentAvatarId;
        avatarChoicePanel.m_isGoingToRecommendView = false;
        // Snaps the body to its shown position before the tween, which starts it 600 units to the
        // left.
        viewBody.transform.localPosition = new Vector3(954f, 60f, 0f);
        wingMode.SetActive(false);
        weaponMode.SetActive(false);
		isReturn = false;
		ShowAnimation();
		RecommendViewShow();
        gameObject.SetActive(true);
        // Runs after RecommendViewShow so the bottom button and price reflect the flags it set.
        avatarChoicePanel.RefreshBottomRecommendBtn();
        avatarChoicePanel.RefreshBottomPrice();
	}

    /// <summary>
    /// 隐藏推荐界面
    /// </summary>
    public void Hide()
    {
		isReturn = false;
		HideAnimation();
	}

	public void Start()
	{
		// Starts hidden at the shown position; Show makes it active.
		viewBody.transform.localPosition = new Vector3(954f, 60f, 0f);
		gameObject.SetActive(false);
	}

    private void Update()
    {
    }

    void Init()
    {
        // Clears buttons, labels and check flags so each render starts blank and the Show methods
        // enable only what applies. isWeaponLevelMax and isWingLevelMax are not reset here.
        havePurchasedWeapon = false;
        havePurchasedWing = false;
        btnBuy.SetActive(false);
        spendImg.SetActive(false);
        btnLevelUp.SetActive(false);
        oneKeyToMax.SetActive(false);
        getButton.SetActive(false);
        spendText.gameObject.SetActive(false);

        itemLevel.SetActive(false);
        wingName.gameObject.SetActive(false);
        weaponName.gameObject.SetActive(false);
        checkBtn.gameObject.SetActive(false);
        maxLevelImg.SetActive(false);
        isCheckToBuyWeapon = false;
        isCheckToBuyWing = false;
        isCheckToLevelUpWeapon = false;
        isCheckToLevelUpWing = false;
        EventDelegate.Add(startFight.onClick, ClickToStartFight);
        EventDelegate.Add(backBtn.onClick, Hide);
    }

	public void ClickToStartFight()
	{
        // Moves the gift buttons under the avatar-choice panel before switching panels, looking
        // first under the top root and then under the avatar panel itself.
        tempTopRoot = GameObject.Find("UI_TopRoot(Clone)").transform.FindChild("GiftButtons");
        if (tempTopRoot == null)
        {
            tempTopRoot = avatarChoicePanel.transform.FindChild("GiftButtons");
        }
        tempTopRoot.SetParent(avatarChoicePanel.transform);
        CommonFunc.StatisticsStartGameButtonClick("推荐界面", "推荐界面", CommonFunc.StartGameType.RecommendPanelButton);
		DataPool.Instance.m_currentNode = NodeType.SelectLevel;

		wingMode.SetActive(false);
		weaponMode.SetActive(false);

		Hide();
		StatisticsManager.navigatePage(1, "出战界面", "大地图界面", "出战界面跳转到大地图界面");
        DataPool.Instance.FromUI = NodeType.RecommendMenu;
        UI_Manager.ChangePanel(UI_Manager.PanelType.LevelChoicePanel);
	}

	/// <summary>
	/// 推荐界面显示
	/// </summary>
	public void RecommendViewShow()
	{
        Init();
        avatarNumber = avatarChoicePanel.currentAvatarId;
		// Re-render path: keeps the current item type and sets a buy, level-up or max flag from
		// the stored level. At max level no check flag is set, so CheckButtonOnClick falls through
		// to its log branch.
		if(isReturn)
		{
			if(isWeapon)
			{
                int tempValue = DataPool.Player.m_moneyWeaponLevel[avatarNumber - 1];
                int tempMaxValue = SheetManager.Others.FindByName("WeaponMoneyLevelMax").BaseValueNum;
				if(tempValue == 0)
				{
					isCheckToBuyWeapon = true;
				}
				else if(tempValue < tempMaxValue)
				{
					isCheckToLevelUpWeapon = true;
				}
				else
				{
					isWeaponLevelMax = true;
				}
				ShowSuperWeapon();
			}
			else
			{
				int tempValue = DataPool.Player.m_wingsLevel[avatarNumber - 1];
				int tempMaxValue = SheetManager.Others.FindByName("WingMaxLevel").BaseValueNum;
				if(tempValue == 0)
				{
					isCheckToBuyWing = true;
				}
				else if(tempValue < tempMaxValue)
				{
					isCheckToLevelUpWing = true;
				}
				else
				{
					isWingLevelMax = true;
				}
				ShowWing();
			}
            avatarChoicePanel.RefreshBottomRecommendBtn();
			return;
		}

        // Fresh choice: no weapon means buy the weapon, a weapon but no wing means buy the wing,
        // and owning both means upgrading whichever is not maxed.
        havePurchasedWeapon = DataPool.Player.m_moneyWeaponLevel[avatarNumber - 1] > 0;
		havePurchasedWing = DataPool.Player.m_wingsLevel[avatarNumber - 1] > 0;

		avatarNumber = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).currentAvatarId;

        var tempWeaponValue = DataPool.Player.m_moneyWeaponLevel[avatarNumber - 1];
        var tempWeaponMaxValue = SheetManager.Others.FindByName("WeaponMoneyLevelMax").BaseValueNum;
        isWeaponLevelMax = tempWeaponValue >= tempWeaponMaxValue;
        var tempWingMaxValue = SheetManager.Others.FindByName("WingMaxLevel").BaseValueNum;
		int tempWingValue = DataPool.Player.m_wingsLevel[avatarNumber - 1];
		isWingLevelMax = tempWingValue >= tempWingMaxValue;

		if(havePurchasedWeapon)
		{
			if(havePurchasedWing)
			{
				// When both are maxed, or neither is, the item is chosen at random.
				if(isWeaponLevelMax && isWingLevelMax)
				{
                    System.Random rand = new System.Random(GetRandomSeed());
                    // Next(0, 2) returns 0 or 1, so weapon and wing each have one chance in two.
                    int num = rand.Next(0, 2);
					if(num == 1)
					{
						isCheckToLevelUpWeapon = true;
						isWeapon = true;
						ShowSuperWeapon();
					}
					else
					{
						isCheckToLevelUpWing = true;
						isWeapon = false;
						ShowWing();
					}
				}
				else if(isWeaponLevelMax)
				{
					isCheckToLevelUpWing = true;
					isWeapon = false;
					ShowWing();
				}
				else if(isWingLevelMax)
				{
					isCheckToLevelUpWeapon = true;
					isWeapon = true;
					ShowSuperWeapon();
				}
				else
				{
                    System.Random rand = new System.Random(GetRandomSeed());
                    int num = rand.Next(0, 2);
					if(num == 1)
					{
						isCheckToLevelUpWeapon = true;
						isWeapon = true;
						ShowSuperWeapon();
					}
					else
					{
						isCheckToLevelUpWing = true;
						isWeapon = false;
						ShowWing();
					}
				}
			}
			else
			{
				isCheckToBuyWing = true;
				isWeapon = false;
				ShowWing();
			}
		}
		else
		{
			isCheckToBuyWeapon = true;
			isWeapon = true;
			ShowSuperWeapon();
		}
		// Any later call before Show or Hide resets this takes the re-render path.
		isReturn = true;
		EventDelegate.Add(checkBtn.onClick, CheckButton);
		if(!isWeapon)
		{
			avatarChoicePanel.ShowWings();
		}
		else 
		{
			// For avatar 3 the weapon view also turns on the "aigeshidun" child of that avatar's
			// model.
			if(avatarNumber == 3)
			{
				if(avatarChoicePanel.m_aigeshiShield == null)
				{
					avatarChoicePanel.m_aigeshiShield = GameObject.Find("aigeshidun");
				}
				avatarChoicePanel.m_avatarModeParent.GetChild(avatarNumber - 1).GetChild(0).FindChild("aigeshidun").gameObject.SetActive(true);
			}
			avatarChoicePanel.ShowRecommendWeaponEffect();
		}
	}
		
	/// <summary>
	/// 推荐界面显示超级武器
	/// </summary>
	private void ShowSuperWeapon()
	{
        // A level of 0 shows the max-level row's stats and price as a preview; otherwise the
        // current level's row is used.
        int tempValue = DataPool.Player.m_moneyWeaponLevel[avatarNumber - 1];
        int tempMaxValue = SheetManager.Others.FindByName("WeaponMoneyLevelMax").BaseValueNum;
        SheetManager.WeaponConfigRow tempRow;
		if(tempValue == 0)
		{
            tempRow = SheetManager.WeaponConfig.FindByroleId_level_weaponType(avatarNumber, tempMaxValue, 2);
		}
		else
		{
            tempRow = SheetManager.WeaponConfig.FindByroleId_level_weaponType(avatarNumber, tempValue, 2);
		}
		weaponName.spriteName = tempRow.SpriteName;
		valueHP.text = tempRow.HP.ToString();
		valueDEN.text = tempRow.Defence.ToString();
        valueATT.text =tempRow.Power.ToString();
        valueCRI.text = tempRow.CriticalRate.ToString();
		if(tempValue == 0)
		{
			checkBtn.gameObject.SetActive(true);
            btnBuy.transform.GetComponent<UISprite>().spriteName = "ButtonEvolve";
			SetBillButtonType(btnBuy);
			btnBuy.transform.GetComponent<UISprite>().MakePixelPerfect();
			spendText.gameObject.SetActive(true);
            spendText.text = string.Format("{0}元", tempRow.RMB.ToString());
		}
		else if(tempValue >= tempMaxValue)
		{
			itemLevel.SetActive(true);
			// Shown as "level/max", e.g. "10/10" at the cap.
			currentLv.text = string.Format("{0}/{1}", tempValue, tempMaxValue);
			maxLevelImg.SetActive(true);
		}
		else
		{
			itemLevel.SetActive(true);
			// For example, level 3 of 10 shows "3/10" and the row's PetalNum as the upgrade cost.
			currentLv.text = string.Format("{0}/{1}", tempValue, tempMaxValue);
			spendImg.SetActive(true);
			spendImg.GetComponent<UILabel>().text = string.Format("x {0}", tempRow.PetalNum.ToString());
			checkBtn.gameObject.SetActive(true);
			SetBillButtonType(btnLevelUp);
		}
        weaponName.gameObject.SetActive(true);
        weaponMode.SetActive(true);
        weaponMode.GetComponent<WeaponModel>().ShowRole(avatarNumber);
    }

    /// <summary>
    /// 推荐界面显示翅膀
    /// </summary>
    private void ShowWing()
    {
		int tempValue = DataPool.Player.m_wingsLevel[avatarNumber - 1];
		int tempMaxValue = SheetManager.Others.FindByName("WingMaxLevel").BaseValueNum;
        SheetManager.WingsRow tempRow;
		// Same preview rule as the weapon: an unowned wing shows the max-level row.
		if(tempValue == 0)
		{
			tempRow = SheetManager.Wings.FindByAvatarID_Level(avatarNumber, tempMaxValue);
		}
		else
		{
			tempRow = SheetManager.Wings.FindByAvatarID_Level(avatarNumber, tempValue);
		}
		wingName.spriteName = tempRow.sIcon;
		valueHP.text = tempRow.fEHP.ToString();
		valueDEN.text = tempRow.fDodgeRate.ToString();
		valueATT.text = tempRow.fBunsDamage.ToString();
		valueCRI.text = tempRow.fHitRate.ToString();
		if(tempValue == 0)
		{
			checkBtn.gameObject.SetActive(true);
            btnBuy.transform.GetComponent<UISprite>().spriteName = "Buttonjuexing";
			SetBillButtonType(btnBuy);
			btnBuy.transform.GetComponent<UISprite>().MakePixelPerfect();
			spendText.gameObject.SetActive(true);
            spendText.text = string.Format("{0}元", tempRow.iRMB.ToString());
		}
		else if(tempValue >= tempMaxValue)
		{
			itemLevel.SetActive(true);
			currentLv.text = string.Format("{0}/{1}", tempValue, tempMaxValue);
			maxLevelImg.SetActive(true);
		}
		else
		{
			itemLevel.SetActive(true);
			currentLv.text = string.Format("{0}/{1}", tempValue, tempMaxValue);
			checkBtn.gameObject.SetActive(true);
			// A wing below max offers the one-key-to-max button, priced at the current row's
			// iMaxRMB.
			SetBillButtonType(oneKeyToMax);
			spendText.gameObject.SetActive(true);
			spendText.text = string.Format("{0}元", tempRow.iMaxRMB.ToString());
		}
		wingName.gameObject.SetActive(true);
		wingMode.SetActive(true);
		wingMode.GetComponent<WeaponModel>().ShowRole(avatarNumber);
    }

    /// <summary>
    /// Passes false, which only changes the statistics suffix in navigatePage.
    /// </summary>
    public void CheckButton()
    {
        CheckButtonOnClick(false);
    }

	/// <summary>
	/// 推荐界面确认按钮点击处理方法
	/// </summary>
	public void CheckButtonOnClick(bool isMain = true)
	{
        this.isMain = isMain;
        // Falls back to the panel's current avatar when avatarNumber has not been set yet.
        if (avatarNumber == 0)
        {
            avatarNumber = avatarChoicePanel.currentAvatarId;
        }
		// The flags are checked in a fixed order, and RecommendViewShow sets at most one of them.
		if(isCheckToBuyWeapon)
		{
			BuySuperWeapon();
		}
		else if(isCheckToBuyWing)
		{
			BuyWing();
		}
		else if(isCheckToLevelUpWeapon)
		{
			LevelUpSuperWeapon();
		}
		else if(isCheckToLevelUpWing)
		{
			LevelUpWing();
		}
		else 
		{
			Debug.Log("什么鬼");
		}
	}

    private static int GetRandomSeed()
    {
        // Seeds System.Random from four cryptographic random bytes instead of its default
        // clock-based seed, so the pick does not depend on the time.
        byte[] bytes = new byte[4];
        RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        return BitConverter.ToInt32(bytes, 0);
    }

	/// <summary>
	/// 购买超级武器
	/// </summary>
	private void BuySuperWeapon()
	{
        // The weapon price comes from the max-level row, matching the preview ShowSuperWeapon
        // displays for an unowned weapon.
        var tempRow = SheetManager.WeaponConfig.FindByroleId_level_weaponType(avatarNumber, SheetManager.Others.FindByName("WeaponMoneyLevelMax").BaseValueNum, 2);
        int num = tempRow.RMB;
        DataPool.Instance.RechargeBegin(5, avatarNumber, num);
    }

	/// <summary>
	/// 购买翅膀
	/// </summary>
	private void BuyWing()
	{
        var tempRow = SheetManager.Wings.FindByAvatarID_Level(avatarNumber, 1);
        int num = tempRow.iRMB;
        // Starts a recharge with code 10 for this avatar and price; the outcome is handled
        // elsewhere.
        DataPool.Instance.RechargeBegin(10, avatarNumber, num);
    }

	/// <summary>
	/// 升级超级武器
	/// </summary>
	private void LevelUpSuperWeapon()
	{
        var tempRow = SheetManager.WeaponConfig.FindByroleId_level_weaponType(avatarNumber, DataPool.Player.m_moneyWeaponLevel[avatarNumber - 1], 2);
		int spendNum = tempRow.PetalNum;
        // The deduction goes through AddRMB only after SimAddRMB accepts the negative amount.
        if (DataPool.Player.SimAddRMB(-spendNum))
        {
            DataPool.Player.AddRMB(-spendNum, AnalyzeType.BuyItem);
            StatisticsManager.use(tempRow.id, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 1, spendNum, 6, 1 + "_" + tempRow.id);
            navigatePage(2, "出战界面", "一键强化", CommonFunc.GetAvatarNameById(avatarChoicePanel.currentAvatarId) + "高级武器");
            LevelUpSuperWeaponSuccess();
        }
		else
		{
            // On a shortfall, this method is registered as the purchase callback so the upgrade
            // retries after a successful top-up, and the hint shows the missing Diamond amount.
            DataPool.OnBuySucess = LevelUpSuperWeapon;
            PointOutScript.ShowHint(WealthData.Type.Diamond, -spendNum);
		}
	}

	/// <summary>
	/// 升级翅膀
	/// </summary>
	private void LevelUpWing()
	{
        // The one-key upgrade price is read from the max-level wing row, whatever the current
        // level.
        var tempRow = SheetManager.Wings.FindByAvatarID_Level(avatarNumber, DataPool.wingMaxLevel);
        int num = tempRow.iMaxRMB;
        // Recharge code 11 is the one-key upgrade; LevelUpWingSuccess refreshes the view
        // afterwards.
        DataPool.Instance.RechargeBegin(11, avatarNumber, num);
    }

    /// <summary>
    /// 升级超级武器成功执行方法
    /// </summary>
    private void LevelUpSuperWeaponSuccess()
    {
        UI_Hint.Show(CommonFunc.getCN("武器等级提升"));
        int roleId = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).currentAvatarId;
        // Raises the level before re-rendering, so RecommendViewShow, now on its re-render path,
        // shows the new level and stays on the weapon.
        DataPool.Player.MoneyWeaponLevelUp(roleId);
        RecommendViewShow();
        CreatEffect(viewBody.transform);
        avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
        avatarChoicePanel.avatarInfoBar.Refresh();
    }

	/// <summary>
	/// 购买成功执行方法
	/// </summary>
	public void BuyWingSuccess()
	{
		RecommendViewShow();
		avatarChoicePanel.ShowWings();
		avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
		avatarChoicePanel.PlayChuchangAnimator();
        avatarChoicePanel.avatarInfoBar.Refresh();
        AudioManager.PlayAvatarVoice(avatarChoicePanel.m_currentWingsMenuBottomBtnAudioID);
    }

    /// <summary>
    /// 升级翅膀成功执行方法
    /// </summary>
    public void LevelUpWingSuccess()
    {
        LevelUpEffShow.Show();
        RecommendViewShow();
        avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
        avatarChoicePanel.avatarInfoBar.Refresh();
        avatarChoicePanel.ShowLevelUpEffect();
	}

	/// <summary>
	/// 生成特效
	/// </summary>
	/// <param name="targetParent">Target parent.</param>
	private void CreatEffect(Transform targetParent)
	{
		// The effect is placed at (0, 100, 0) under the given parent; the last argument 2 is
		// passed to ShowEffect as given.
		GameObject _levelUpEffect = (GameObject) Object.Instantiate(pre_effectLevelUp);
		_levelUpEffect.AddComponent<WeaponLevelUpEffect>().ShowEffect(targetParent, new Vector3(0, 100, 0), 2);
	}

    private void ShowAnimation(float time = 0.2f)
    {
        isShow = true;
        TweenPosition tween = viewBody.GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        Vector3 endPos = new Vector3(954f, 60, 0f);
        // Slides in from x = 354 to x = 954 at y = 60.
        tween.from = new Vector3(endPos.x - viewMoveOffset, endPos.y, endPos.z);
        tween.to = endPos;
        tween.duration = time;
        tween.eventReceiver = gameObject;
        // NGUI calls AnimationEnd by name on this object when the tween finishes.
        tween.callWhenFinished = "AnimationEnd";
        tween.PlayForward();
    }

    private void HideAnimation()
    {
        isShow = false;
        TweenPosition tween = viewBody.GetComponent<TweenPosition>();
        tween.ResetToBeginning();
        Vector3 beginPos = new Vector3(954f, 60, 0) ;
        tween.from = beginPos;
        // Slides out from 954 to 354; the duration is not set here and keeps whatever value the
        // tween last had.
        tween.to = new Vector3(beginPos.x - viewMoveOffset, beginPos.y, beginPos.z);
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "AnimationEnd";
        tween.PlayForward();
    }

    void AnimationEnd()
    {
        // The mask is hidden after both slides; only a finished slide-out deactivates the panel
        // and returns to avatar choice.
        avatarChoicePanel.ShowBigMask2(false);
        if (!isShow)
        {
            gameObject.SetActive(false);
            UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).BackToAvatarChoicePanel();
        }
    }

    private void navigatePage(int tid,string source,string target,string eventValue)
    {
        // Tags the statistics event with the button used: isMain true for the bottom button, false
        // for the right-side check button.
        if (isMain)
        {
            StatisticsManager.navigatePage(tid, source, target, eventValue + "脚下按钮");
        }
        else
        {
            StatisticsManager.navigatePage(tid, source, target, eventValue + "右边按钮");
        }
    }

    private void SetBillButtonType(GameObject btn)
    {
        // When PayButtonStyle is 1, the generic get button replaces the specific buy or upgrade button.
        if (SingletonEx<PopupGiftPakegeManage>.Instance.PayButtonStyle == 1)
        {
            getButton.SetActive(true);
        }
        else
        {
            btn.SetActive(true);
        }
    }
}
