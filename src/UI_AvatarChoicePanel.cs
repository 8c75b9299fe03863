/*
 * Drives the avatar-choice main menu. It keeps one selected avatar ID and shows that avatar's 3D
 * model, wings, weapon particle effects, intro or skill animation and voice. It also sets the
 * bottom action button and price for whichever sub-menu DataPool.m_currentNode names. Start maps
 * avatarOrder positions to children of m_avatarModeParent, clones the sub-panel prefabs under
 * m_UIRightNode and makes the first selection; after that, icon clicks go through OnIconsClick to
 * SelectAvatar, which refreshes icons, model and bottom button. Moving into a sub-menu is finished
 * by MainMenuRightNodeMoveFinish, and BackToAvatarChoicePanel sets the node back to MainMenu
 * before refreshing. Position i in avatarOrder indexes the icons, model children, intro effects
 * and mainMenuAvatarModeIDs together, while the weapon-effect slots and the wing and weapon level
 * arrays are indexed from the avatar ID.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using VeldaRel.ArmourWarrior;
using VeldaRel.ArmourWarrior.UI;
using UnityEngine.Events;

public class UI_AvatarChoicePanel : UI_BasePanel
{

	/// <summary>
	/// Maps avatar ID to its model object. Start fills it so that the entry for avatarOrder[i] is
	/// child i of m_avatarModeParent; for example ID 1, at position 3, maps to child 3. Keys
	/// already present are left as they are, and indexing a missing ID throws.
	/// </summary>
	public Dictionary<int, GameObject> m_avatarModes = new Dictionary<int, GameObject>();

    /// <summary>
    /// Intro effects are indexed by avatarOrder position, not by avatar ID: PlayChuchangAnimator
    /// passes m_effectsPrefab[index] to ShowEffect, so each entry needs a ParticleSystem on its own
    /// object.
    /// </summary>
    [Header("ChuChangEffects")]
	public GameObject[] m_effectsPrefab;

    [Header("Buttons")]
    public UIButton m_monthCardButton;
    public UIButton m_vipButton;

    [Header("Others")]
    public GameObject m_vipRedPoint;

    /// <summary>
    /// Found by scene object name in Start, and Update copies the dragged model's rotation onto it.
    /// Show also treats a non-null value as proof that Start has already run.
    /// </summary>
    Transform trailTrans;//拖尾显示

    /// <summary>
    /// Icon i shows avatarOrder[i]. RefreshIcons reads avatarOrder once per icon, so there may be
    /// no more icons than entries in avatarOrder.
    /// </summary>
    public UI_AvatarIcon[] m_avatarIcons;       //角色头像
	public AvatarInfoBar avatarInfoBar;         //角色属性值

	//实例化节点
	public GameObject avatarInfoBarRight;     
	[Header("UIRightNodes")]
	public TweenPosition m_mainMenuLeftTP;
	public TweenPosition m_mainMenuRightTP;   
	public GameObject m_startFightBtn;          

	/// <summary>
	/// These five sub-panel references are filled only by NodeClone, from the component on each
	/// cloned prefab chosen by the prefab's name. They stay null until Start has cloned them.
	/// </summary>
	[System.NonSerialized]
	public PlayerLevelUpView m_playerLevelUpView;   
	[System.NonSerialized]
	public UI_NewWingPanel m_wingPanel;             
	[System.NonSerialized]
	public SkillViewModel m_skillView;             
	[System.NonSerialized]
	public WeaponManager m_weaponPanel;                
	[System.NonSerialized]
	public RecommendViewScript m_recommendView;     

	/// <summary>
	/// Parent for the cloned sub-panels. NodeClone places each clone here at unit scale and at a
	/// fixed local position.
	/// </summary>
	public Transform m_UIRightNode; 

	/// <summary>
	/// Private and not serialized, so the inspector does not set it; Awake loads it from Resources
	/// while it is still null.
	/// </summary>
	[Header("NodesPrefab")]
	GameObject playerLevelUpPrefab;

	public GameObject m_skillPanelPrefab;       
	public GameObject m_wingPanelPrefab;        
	public GameObject m_weaponPanelPrefab;      
	public GameObject m_recommendViewPrefab;    

	/// <summary>
	/// Its rotation is read every frame while dragging or auto-rotating. SelectAvatar stops its
	/// rotation, and OnBackBtnClick reactivates it when leaving the weapon menu.
	/// </summary>
	public UI_AvatarDragging m_avatarDragging;

    /// <summary>
    /// EnterRecommendViewEvent is raised from MainMenuRightNodeMoveFinish when the recommend menu
    /// opens. ExitMainMenuViewEvent fires at the end of every right-node move finish, and
    /// ReturnMainViewEvent fires when the back button leaves the recommend menu.
    /// </summary>
    public event EventHandler EnterRecommendViewEvent;
	public event EventHandler ExitMainMenuViewEvent;
    public event EventHandler ReturnMainViewEvent;

    public UIGrid m_avatarIconsGrid;

    /// <summary>
    /// Child i holds the model for avatarOrder[i] and carries a ResourceUtilityPrefab. Child 0 of
    /// it is the base model; a second child, when present, is the alternate model that the preview
    /// and CreatGoldAvatarMode code switch to.
    /// </summary>
    public Transform m_avatarModeParent;
	public Transform m_effectsParent;
    public GameObject m_effectXuanRen;

    /// <summary>
    /// Holds -1 until the first SelectAvatar call. SelectAvatar returns early when asked for the ID
    /// it already holds, so this field is also the guard against re-selecting.
    /// </summary>
    [System.NonSerialized]
    int m_selectAvatarID = -1;
    /// <summary>
    /// SelectAvatar sets this to the new ID at its very end, so code that runs inside SelectAvatar
    /// still sees the previous selection here. ShowWings in the wings menu is one such caller.
    /// </summary>
    [System.NonSerialized]
    int m_preSelectAvatarID = -1;
	/// <summary>
	/// Timer handle that OnIconsClick checks with EventTimer.Exist and deletes on every icon click;
	/// it starts at -1.
	/// </summary>
	int m_mulTouchTimer = -1;
	/// <summary>
	/// Maps position to ID for the five avatars: position 0 is ID 4 and position 3 is ID 1. Icons,
	/// model children, intro effects and mainMenuAvatarModeIDs all use these positions.
	/// </summary>
	List<int> m_avatarOrder = new List<int>() { 4, 2, 3, 1, 5 };

	/// <summary>
	/// 当前选中的角色ID
	/// </summary>
	public int currentAvatarId { get { return this.m_selectAvatarID; } }
	/// <summary>
	/// 当前选中角色在头像List中位置
	/// </summary>
	public int currentAvatarIndex { get { return this.avatarOrder.IndexOf(this.currentAvatarId); } }
	/// <summary>
	/// 判断角色是否已经初始化(在场景中实体化了)
	/// </summary>
	/// <value><c>true</c> if is init avatar; otherwise, <c>false</c>.</value>
	public bool isInitAvatar { get { return -1 == this.m_selectAvatarID ? false : true; } }
	/// <summary>
	/// 当前界面层级：0 主界面，1 某个子界面（角色、翅膀、武器、技能、推荐）
	/// </summary>
	public int m_curLayer { get { return SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu ? 0 : 1; } }
	/// <summary>
	/// 头像List集合
	/// </summary>
	/// <value>The avatar order.</value>
	public List<int> avatarOrder { get { return this.m_avatarOrder; } }
	/// <summary>
	/// 角色模型节点是否显示
	/// </summary>
	public bool isAvatarModeActive
	{
		// Shows or hides every avatar model at once through their common parent. Show turns it on
		// in every menu except the weapon menu, and Hide turns it off.
		get { return this.m_avatarModeParent.gameObject.activeSelf; }
		set { this.m_avatarModeParent.gameObject.SetActive(value); }
	}
	/// <summary>
	/// 当前战斗力
	/// </summary>
	[System.NonSerialized]
	public int m_currentAvatarCombatPower;
	/// <summary>
	/// 前一次战斗力
	/// </summary>
	[System.NonSerialized]
	public int m_preAvatarCombatPower;
    /// <summary>
    /// The bottom button, its general and wings labels, its slide tween and effect, and the
    /// full-level and cost nodes are shared by every sub-menu. RefreshAvatarBottomBtn and
    /// RefreshBottomPrice rewrite them for the current node.
    /// </summary>
    public GameObject m_bottomBtn;
    public UISprite m_bottomBtnLabel;
    public UISprite m_bottomWingsBtnLabel;
	public TweenPosition m_bottoBtnTP;
    public GameObject m_bottoBtnEff;
    public GameObject m_bottomBtnEffect;
	/// <summary>
	/// The recommend menu has its own button, label, full-level and cost nodes, driven by
	/// RefreshBottomRecommendBtn and by the recommend branch of RefreshBottomPrice.
	/// </summary>
	public GameObject m_bottomRecommendBtn;
	public UISprite m_bottomRecommendBtnLabel;
	public GameObject m_bottomFullLv;
	public GameObject m_bottomRecommendFullLv;
	public GameObject m_costNode;
	public GameObject m_bottomRecommendCostNode;
    public GameObject m_poinOutView;
    /// <summary>
    /// Caches the shield object under the model at position 2, which is avatar ID 3. The preview
    /// code clears it whenever models swap, so that CheckAiGeShiShowShield looks it up again on the
    /// model now shown.
    /// </summary>
    [System.NonSerialized]
    public GameObject m_aigeshiShield;//安哥盾牌

    public GameObject m_avatarModeBackEffect;
    public GameObject m_wingUpdateEffect;
    public GameObject m_levelUpEffect;

    public GiftButtons m_giftButtons;
    public GameObject m_previewButtons;
    /// <summary>
    /// PlayChuchangAnimator and PlaySkillAnimator animate this model instead of child 0 of the
    /// selected model. Both clear it after one use, and OnCancelPreviewBtnClick clears it as well.
    /// </summary>
    [System.NonSerialized]
    public GameObject tempGoldAvatar;//主界面预览使用

    /// <summary>
    /// Six weapon-effect slots for five avatars. IDs 1 and 2 use slots 0 and 1, ID 3 uses both
    /// slots 2 and 3, and IDs 4 and 5 use slots 4 and 5. ReAddWeaponEffect can point the selected
    /// avatar's slots at another model's effects.
    /// </summary>
    List<GameObject> weaponEffectList = new List<GameObject>();		
  
    /// <summary>
    /// Audio trigger IDs for the selected avatar's position. SetBottomBtnAudioTriggers sets them to
    /// 601, 501 and 701 plus that position; for example, position 2 gives 603, 503 and 703.
    /// </summary>
    [System.NonSerialized]
    public int m_currentMainMenuBottomBtnAudioID = 601;
    [System.NonSerialized]
    public int m_currentWingsMenuBottomBtnAudioID = 501;
    [System.NonSerialized]
    public int m_currentWeaponMenuBottomBtnAudioID = 701;

    /// <summary>
    /// Tweens that move when the recommend menu is entered or left. InitGoRecommendViewTPs appends
    /// the main camera and background tweens to whatever entries the inspector already lists.
    /// </summary>
    public List<TweenPosition> m_goRecommendViewTPs;

    [System.NonSerialized]
    public bool m_mulClickBtnLock;

	/// <summary>
	/// While either mask is active, OnBackBtnClick returns without doing anything.
	/// </summary>
	public GameObject m_bigMask1;
	public GameObject m_bigMask2;

    /// <summary>
    /// Holds copies of the original six slot objects, taken in InitWeaponEffect.
    /// OnCancelPreviewBtnClick restores the selected avatar's slots from this list.
    /// </summary>
    List<GameObject> weaponEffectList_Temp = new List<GameObject>();//用来做多次点icon导致startfight按钮失效
    /// <summary>
    /// Uses the same six-slot layout and starts as six nulls. AddGoldWeaponEffect fills the
    /// selected avatar's slots from the preview model's particle systems, and once a slot is set it
    /// keeps that value.
    /// </summary>
    List<GameObject> weaponEffectList_NoSpecialSkin = new List<GameObject>();
    [System.NonSerialized]
    public bool m_isGoingToRecommendView;
    public UnityAction m_buyAction;

    /// <summary>
    /// Runs before Start. It loads the level-up prefab if unset, has BattleManager remove its trial
    /// avatar, writes the model prefab IDs onto the model children and hooks up the month-card and
    /// VIP buttons.
    /// </summary>
    void Awake()
	{
		if (playerLevelUpPrefab == null)
		{
			playerLevelUpPrefab = Resources.Load("UI/Prefab/NewXiaoBao/PlayerLevelUpPrefab/PlayerLevelUpPre") as GameObject;
		}
		Singleton<BattleManager>.Instance.RemoveTryAvatar();
        InitAvatarModePrefabIDs();

        EventDelegate.Add(m_monthCardButton.onClick, OnMonthCardButtonClick);
        EventDelegate.Add(m_vipButton.onClick, OnVIPButtonClick);
        AudioManager.AduioInit();
	}

    /// <summary>
    /// Turns the trail object the same way as the dragged model, but only while the drag component
    /// reports dragging or auto-rotation.
    /// </summary>
    void Update()
    {
        if (m_avatarDragging.IsDragging || m_avatarDragging.AutoRotateEnable)
        {
            trailTrans.rotation = m_avatarDragging.transform.rotation;
        }
    }

	/// <summary>
	/// Replaces any earlier buy callback with a; passing null clears it.
	/// </summary>
	public void SetBuyAction(UnityAction a)
    {
		this.m_buyAction = null;
		this.m_buyAction = a;
    }

	void buttonUpSalutationClick()
	{
	}

    /// <summary>
    /// Order matters here. The ID-to-model map and the weapon-effect slots must exist before the
    /// first selection, because SelectAvatar and the refreshes after it index into both.
    /// </summary>
    void Start()
	{
        // Moves the point-out view up to this panel's parent, so hiding this panel's own object
        // does not hide it as well.
        m_poinOutView.transform.parent = transform.parent;

		//相对位置修复,防止指引工具不同比例下不能对齐问题
		trailTrans = GameObject.Find("xuanrenjiemian_2").transform;

		// Builds m_avatarModes from the model children, taken in avatarOrder order.
		for(int i = 0; i < this.avatarOrder.Count; i++)
		{
			int id = this.avatarOrder[i];
			if(!this.m_avatarModes.ContainsKey(id))
			{
				this.m_avatarModes.Add(id, this.m_avatarModeParent.GetChild(i).gameObject);
			}
		}
		ShowBigMask1(false);
		InitWeaponEffect();
        // Marks the main menu as current before the first selection, so that SelectAvatar takes
        // its MainMenu branch.
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.MainMenu;
		// The stored selection is used before level 101 is recorded, or when all five avatars are
		// owned. Otherwise there may be a locked avatar to show at random.
		if (DataPool.Player.GetLevelData(101) == null || DataPool.Player.AvatarList.Count == 5)        //如果第一关没胜利，必须显示小可
        {
			// SelectAvatar always gets through here, because m_selectAvatarID is still -1.
			this.SelectAvatar(SingletonBehaviour<DataPool>.Instance.selectAvatarID);        //开始游戏默认为小可
		}
        else 
		{
            RandomSelectLockAvatar();
        }
		// ShowWings reads m_preSelectAvatarID, which the selection above has just set to the
		// selected ID, so both halves of ShowWings act on the same avatar.
		ShowWings();
        // Wing levels are indexed by avatar ID minus 1. If the selected avatar's level is 0 or
        // less, this hides the wings that ShowWings has just shown; for example, ID 2 with
        // m_wingsLevel[1] == 0.
        for(int i = 0; i < DataPool.Player.m_wingsLevel.Count; i++)
		{
            if (i+1 == this.m_selectAvatarID && DataPool.Player.m_wingsLevel[i] <= 0)
			{
				this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
			}
        }
		//更新相关内容
        SetBottomBtnAudioTriggers(DataPool.Player.avatarOrder.IndexOf(this.m_selectAvatarID));
        AudioManager.PlayAvatarVoice(m_currentMainMenuBottomBtnAudioID);

		PlayChuchangAnimator();
        SingletonBehaviour<DataPool>.Instance.m_isChangingScene = false;		

        m_mainMenuRightTP.GetComponent<MainMenuRight>().SetAudioTriggers(SingletonBehaviour<DataPool>.Instance.selectAvatarIndex);

        //以前方式很容易加载到错误场景的控件，主角飞出暂时的解决方式,改用这种
        NodeClone(playerLevelUpPrefab, new Vector2(542,34));
		NodeClone(m_skillPanelPrefab,new Vector2(1000,55));
        NodeClone(m_wingPanelPrefab, new Vector2(1000, 55));
        NodeClone(m_weaponPanelPrefab, new Vector2(0, 0));
        NodeClone(m_recommendViewPrefab, new Vector2(0, 0));
        m_giftButtons.Refresh();
        RefreshAvatarBottomBtn();
		m_mainMenuRightTP.GetComponent<MainMenuRight>().RefreshRedPoint();

		// Appends the two camera tweens; each call adds them again.
		InitGoRecommendViewTPs();

        InitAvatarLegEff();
    }

    /// <summary>
    /// On the main menu, puts the gift buttons back at the fixed main-menu spot and stops their
    /// random movement. OnBackBtnClick uses the same position when it leaves the recommend menu.
    /// </summary>
    void OnEnable()
	{
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu)
		{
			m_giftButtons.transform.localPosition = new Vector3(-783,-477,0);
			m_giftButtons.transform.GetComponent<RandomMoveAnimation>().enabled = false;
		}
    }

    /// <summary>
    /// Fills the six weapon-effect slots from DataPool's initial avatar objects: the first
    /// ParticleSystem of objects 0, 1, 3 and 4, and particle systems 0 and 3 of object 2. Each slot
    /// is also copied into weaponEffectList_Temp and given a null partner in
    /// weaponEffectList_NoSpecialSkin. Visibility is then set from the weapon levels.
    /// </summary>
    void InitWeaponEffect()
	{
		weaponEffectList.Clear();
        weaponEffectList.Add(SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[0].GetComponentInChildren<ParticleSystem>().gameObject);
        weaponEffectList.Add(SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[1].GetComponentInChildren<ParticleSystem>().gameObject);
        weaponEffectList.Add(SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[2].GetComponentsInChildren<ParticleSystem>()[0].gameObject);
        weaponEffectList.Add(SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[2].GetComponentsInChildren<ParticleSystem>()[3].gameObject);
        weaponEffectList.Add(SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[3].GetComponentInChildren<ParticleSystem>().gameObject);
        weaponEffectList.Add(SingletonBehaviour<DataPool>.Instance.m_initialAvatarsObj[4].GetComponentInChildren<ParticleSystem>().gameObject);

		for (int i = 0; i < weaponEffectList.Count;i++)
		{
			weaponEffectList_Temp.Add(weaponEffectList[i]);
			weaponEffectList_NoSpecialSkin.Add(null);
		}
		RefreshWeaponEffect();
    }

    /// <summary>
    /// 显示请求推荐武器特效
    /// </summary>
    public void ShowAllWeaponEffect()
	{
		// Turns on every slot regardless of weapon level. It does nothing until InitWeaponEffect
		// has filled the list.
		if (this.weaponEffectList.Count == 0) return;
        for (int i = 0; i < this.weaponEffectList.Count; i++)
        {
			this.weaponEffectList[i].SetActive(true);
        }
    }

    /// <summary>
    /// 根据加成属性显示武器特效
    /// </summary>
    public void RefreshWeaponEffect()
	{
		// Starts with every slot visible. Outside the recommend menu it then hides the slots of
		// each avatar whose weapon level is 0; in the recommend menu every slot stays on.
		if (this.weaponEffectList.Count == 0) return;
		for (int i = 0; i < this.weaponEffectList.Count; i++)
        {
            this.weaponEffectList[i].SetActive(true);
        }

        if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.RecommendMenu)
        {
            // Index i of m_moneyWeaponLevel belongs to avatar ID i+1. Its slots are slot i for
            // i<2, both slots 2 and 3 for i==2, and slot i+1 above that; for example, level index
            // 4 (ID 5) hides slot 5.
            for (int i = 0; i < DataPool.Player.m_moneyWeaponLevel.Length; i++)
            {
                if (DataPool.Player.m_moneyWeaponLevel[i] == 0)
                {
                    if (i < 2)
                    {
                        this.weaponEffectList[i].SetActive(false);
                    }
                    else if (i == 2)
                    {
                        this.weaponEffectList[i].SetActive(false);
                        this.weaponEffectList[i + 1].SetActive(false);
                    }
                    else
                    {
                        this.weaponEffectList[i + 1].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 显示请求推荐武器特效
    /// </summary>
    public void ShowRecommendWeaponEffect()
	{
        // Turns on only the selected avatar's slots, using the same ID mapping: IDs 1 and 2 use
        // slot ID-1, ID 3 uses slots 2 and 3, and IDs 4 and 5 use slot ID. The selection must be 1
        // to 5, or the index falls outside the list.
        if (this.m_selectAvatarID < 3)
        {
            this.weaponEffectList[this.m_selectAvatarID - 1].SetActive(true);
        }
        else if (this.m_selectAvatarID == 3)
        {
            this.weaponEffectList[this.m_selectAvatarID - 1].SetActive(true);
            this.weaponEffectList[this.m_selectAvatarID].SetActive(true);
        }
        else
        {
            this.weaponEffectList[this.m_selectAvatarID].SetActive(true);
        }
    }

    /// <summary>
    /// Copies only the selected avatar's slot entries from backupEffectList into weaponEffectList
    /// with the same ID mapping, then reapplies level-based visibility. Passing
    /// weaponEffectList_NoSpecialSkin points the slots at the preview model's effects; passing
    /// weaponEffectList_Temp restores the originals.
    /// </summary>
    void ReAddWeaponEffect(List<GameObject> backupEffectList)
	{
        if (this.m_selectAvatarID < 3)
        {
            this.weaponEffectList[this.m_selectAvatarID - 1] = backupEffectList[this.m_selectAvatarID - 1];
        }
        else if (this.m_selectAvatarID == 3)
        {
            this.weaponEffectList[this.m_selectAvatarID - 1] = backupEffectList[this.m_selectAvatarID - 1];
            this.weaponEffectList[this.m_selectAvatarID] = backupEffectList[this.m_selectAvatarID];
        }
        else
        {
            this.weaponEffectList[this.m_selectAvatarID] = backupEffectList[this.m_selectAvatarID];
        }
        RefreshWeaponEffect();
    }

    #region 显示

    /// <summary>
    /// 显示角色选择界面
    /// </summary>
    public override void Show()
	{
        // Activates the panel first so the refreshes below run on an active object, then shows the
        // two bottom panels that go with it.
        gameObject.SetActive(true);

        Refresh();
        RefreshPlayerSetting();

        UI_Manager.CreatePanelAlphaFade(gameObject, 0f, 1f, 0.1f, 0f, AnimationCurve.Linear(0f, 0f, 1f, 1f), null);//UI界面容易卡opacity参数去除了消失出现的动画

        UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
        UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).Show();

		// Models stay hidden while the weapon menu is current.
		if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.WeaponMenu)
		{
        	this.isAvatarModeActive = true;
		}

        m_giftButtons.Refresh();

		//特殊刷一下
		if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.RecommendMenu)
		{
			// The recommend menu keeps every weapon effect visible, so the level-based refresh is
			// skipped there.
			RefreshWeaponEffect();
		}

        avatarInfoBar.Refresh();
        
        SetAvatarHeadVoiceMainMenu();

        // For a selected avatar with wing level 0, wings are hidden here. In the wings and
        // recommend menus they are left visible.
        if (this.m_selectAvatarID > 0 && SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.WingsMenu && SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.RecommendMenu &&
            SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] == 0)
        {
            this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
        }

		// When coming back from level choice, each camera tween's from and to are swapped back and
		// the object is snapped to the new start. The fight button is restored, and the recommend
		// view is re-run and then closed through BackToAvatarChoicePanel.
		if (UI_Manager.GetStackTopPanelType == UI_Manager.PanelType.LevelChoicePanel)
		{
			for (int i = 0; i < this.m_goRecommendViewTPs.Count; i++)
			{
				TweenPosition tp = this.m_goRecommendViewTPs[i];
				ExchangeRecommendViewTPs(this.m_goRecommendViewTPs[i]);
				tp.transform.localPosition = tp.from;
			}
			this.m_startFightBtn.SetActive(true);
			if (this.m_recommendView != null)
			{
				this.m_recommendView.Start();
				this.BackToAvatarChoicePanel();
			}
		}

        // trailTrans is assigned only in Start. When Show is what first activates the panel, Start
        // has not run yet, so these refreshes are skipped on that call.
        if (trailTrans!=null)
        {
        	RefreshAvatarBottomBtn();
			RefreshBottomRecommendBtn();
			RefreshBottomPrice();
        }

        // The voice and intro animation replay only after Start has run, outside the recommend
        // menu, and when the top panel is neither the store panel nor the gift-pack panel.
        if (trailTrans != null && SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.RecommendMenu && UI_Manager.GetStackTopPanelType != UI_Manager.PanelType.QuataNexStorePanel && UI_Manager.GetStackTopPanelType != UI_Manager.PanelType.HaoHuaLiBaoPanel)
        {
			// The random locked-avatar pick runs only when level 101 is recorded, not all five are
			// owned, and the panel is not returning from level choice.
			if (UI_Manager.GetStackTopPanelType != UI_Manager.PanelType.LevelChoicePanel && 
                DataPool.Player.GetLevelData(101) != null && DataPool.Player.AvatarList.Count < 5)
            {
                RandomSelectLockAvatar();
            }

            SetBottomBtnAudioTriggers(DataPool.Player.avatarOrder.IndexOf(this.m_selectAvatarID));
			AudioManager.PlayAvatarVoice(m_currentMainMenuBottomBtnAudioID);
			PlayChuchangAnimator();	
		}
		// Static, so it can be called without a panel instance; it only forwards to GuideManager
		// while the guide is on.
		ShowGuide();
    }

	/// <summary>
	/// 人物选择界面引导检查
	/// </summary>
	public static void ShowGuide()
	{
		if(GuideManager.isGuideOn)
			GuideManager.AvatarChoicePanelChcek();
	}

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
	{
        // The bottom wealth panel is hidden only when the player has a major avatar; otherwise it
        // stays visible. Intro and other effects are stopped, and all models are hidden along with
        // this object.
        if (DataPool.Player.HaveMajorAvatar())
            UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
        gameObject.SetActive(false);
        HideChuChangEffect(this.m_effectsParent);
        HideOtherEffect();
		this.isAvatarModeActive = false;
    }
    
    /// <summary>
    /// 刷新左上角头像
    /// </summary>
    public void RefreshPlayerIcon()
	{
    }

    /// <summary>
    /// 刷新vip头像
    /// </summary>
    public void RefreshVIPIcon()
	{
        // The red point shows for a VIP player who has not yet collected, meaning VIPHasGot is
        // false.
        this.m_vipRedPoint.gameObject.SetActive(DataPool.Player.IsVIP() && !DataPool.Player.VIPHasGot);
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void Refresh()
    {
        RefreshPlayerIcon();
        RefreshVIPIcon();
        RefreshIcons();
	}

    /// <summary>
    /// 刷新头像按钮（角色是否解锁）
    /// </summary>
    public void RefreshLittleIcons()
	{
    }

    /// <summary>
    /// 刷新人物属性界面
    /// </summary>
    public void RefreshPlayerSetting()
	{
        
    }

    public void RefreshAvatarMode()
    {
        foreach (GameObject gameObject in this.m_avatarModes.Values)
        {
            gameObject.SetActive(false);
        }
        // Hides every model and then shows only the selected one. The dictionary indexer throws if
        // the selected ID has no entry.
        this.m_avatarModes[this.m_selectAvatarID].SetActive(true);

        // In the actor menu, for an owned avatar whose model parent has a second child, the second
        // model replaces the base one. currentAvatarIndex is the selected ID's position in
        // avatarOrder; for example, ID 5 gives 4.
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu && DataPool.Player.ContainAvatar(this.m_selectAvatarID))
        {
            if(this.m_avatarModeParent.GetChild(this.currentAvatarIndex).childCount > 1)
            {
                this.m_avatarModeParent.GetChild(this.currentAvatarIndex).GetChild(0).gameObject.SetActive(false);

                this.m_avatarModeParent.GetChild(this.currentAvatarIndex).GetChild(1).gameObject.SetActive(true);
            }
        }
	}


    /// <summary>
    /// 刷新图标
    /// </summary>
    public void RefreshIcons()
    {
		for (int i = 0; i < m_avatarIcons.Length; i++)
        {
			int avatarID = this.avatarOrder[i];
			// Each icon gets the ID at its position and a selected flag. It also gets its position
			// as m_mark and OnIconsClick as its callback, so a click reports a position, not an
			// ID.
			m_avatarIcons[i].Set(avatarID, avatarID == this.m_selectAvatarID);
			m_avatarIcons[i].m_mark = i;
			m_avatarIcons[i].m_onClickIndex = this.OnIconsClick;
        }
    }

    /// <summary>
    /// 激活当前角色
    /// </summary>
    public void ActiveCurrentAvatar()
    {
		// Shows a success hint, adds the selected avatar to the player, makes it the
		// ready-to-battle avatar and refreshes icons and VIP state.
		UI_Hint.Show(CommonFunc.getCN("AvatarActiveSucceed"), UI_Hint.IconType.Hook);
        SingletonBehaviour<DataPool>.Instance.playerUnit.AddNewAvatar(this.m_selectAvatarID);
		DataPool.Player.ReadyToBattleID = this.m_selectAvatarID;
        Refresh();
        RefreshIcons();
    }

    /// <summary>
    /// 检查角色是否可以选择
    /// </summary>
    /// <returns></returns>
	public bool CheckCanSelectAvatar(int id)
	{
		return true;
	}

	/// <summary>
	/// 检查是否满足激活条件
	/// </summary>
	public static bool CheckCanToActive(int id)
	{
		// Reads the Active flag from the AvatarBasic sheet row for id.
		return SheetManager.AvatarBasic.FindByID(id).Active;
	}

    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="id"></param>
    public void SelectAvatar(int id)
    {
        // Selecting the same ID again returns at once, so nothing is refreshed or replayed on a
        // repeat selection.
        if (this.m_selectAvatarID == id)
        {
            return;
        }
		if(!CheckCanSelectAvatar(id))
		{
			return;
		}
        // The selection is written to three places, this field, DataPool.selectAvatarID and
        // Player.ReadyToBattleID, before any refresh reads it.
        this.m_selectAvatarID = id;
        SingletonBehaviour<DataPool>.Instance.selectAvatarID = this.m_selectAvatarID;
		DataPool.Player.ReadyToBattleID = id;
		this.avatarInfoBar.Refresh();
		this.m_avatarDragging.StopRotation();
        RefreshIcons();       
        RefreshAvatarMode();
		RefreshAvatarBottomBtn();
        // The rest depends on the current sub-menu. The main, actor and skill menus re-show wings
        // when the wing level is not 0. The wings menu passes the ID to the wing panel and calls
        // ShowWings. The weapon and recommend menus do nothing more.
        NodeType type = SingletonBehaviour<DataPool>.Instance.m_currentNode;
        switch(type)
        { 
            case NodeType.MainMenu:            
              if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] != 0)
              {
                  this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
              }
              RefreshBottomPrice();
                break;
            case NodeType.ActorMenu:
				// The actor menu also points the level-up view at the new avatar and rebuilds its
				// property view.
				this.m_playerLevelUpView.SetAvatarID();
				this.m_playerLevelUpView.InitPropertyView(PropertyEnum.PanelType.PLAYERLEVELUP,true);
                if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] != 0)
                {
                    this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
                }
				RefreshBottomPrice();
                break;
            case NodeType.SkillMenu:
                if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] != 0)
                {
                    this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
                }
                // The skill menu rebuilds the skill view for the new ID.
                this.m_skillView.Init(this.m_selectAvatarID);
                break;
            case NodeType.WingsMenu:             
                // ShowWings runs before m_preSelectAvatarID is updated at the end of this method,
                // so it can still hide the previous avatar's wings.
                this.m_wingPanel.ChangeAvatar(id);
				RefreshBottomPrice();
				this.ShowWings();
                break;
            case NodeType.WeaponMenu:
                break;
            case NodeType.RecommendMenu:
                break;
        }
        // Invoke calls by method name after 0.02 seconds, so renaming CheckAiGeShiShowShield would
        // stop this call without any compile error.
        base.Invoke("CheckAiGeShiShowShield", 0.02f);
        m_preSelectAvatarID = id;
    }
    /// <summary>
    /// /安哥的盾牌
    /// </summary>
    public void CheckAiGeShiShowShield()
    {
        // Acts only for avatar ID 3, whose model is child 2 of m_avatarModeParent (its avatarOrder
        // position). The child named aigeshidun is looked up once and then cached.
        if (this.m_selectAvatarID == 3)
        {
            if (this.m_aigeshiShield == null)
            {
                if (this.m_avatarModeParent.GetChild(2).childCount == 1)//此情况安哥设置了高亮
                {
                    this.m_aigeshiShield = this.m_avatarModeParent.GetChild(2).GetChild(0).FindChild("aigeshidun").gameObject;
                }
                else //此情况安哥设置了灰色
                {
                    // With two model children, the shield is taken from whichever model is active:
                    // child 0 if it is active, otherwise child 1.
                    if (this.m_avatarModeParent.GetChild(2).GetChild(0).gameObject.activeSelf)
                    {
                        this.m_aigeshiShield = this.m_avatarModeParent.GetChild(2).GetChild(0).FindChild("aigeshidun").gameObject;
                    }
                    else
                    {
                        this.m_aigeshiShield = this.m_avatarModeParent.GetChild(2).GetChild(1).FindChild("aigeshidun").gameObject;
                    }
                }
            }
            if (this.m_aigeshiShield != null)
            {
                // The shield follows weapon level index ID-1, which is index 2: hidden at level 0
                // and shown at any other level.
                if (DataPool.Player.m_moneyWeaponLevel[this.m_selectAvatarID-1] == 0)
                {
                    this.m_aigeshiShield.SetActive(false);
                }
                else
                {
                    this.m_aigeshiShield.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Turns the effect off now and back on only after the next fixed update, so an effect that is
    /// already showing goes through a fresh disable and enable instead of staying as it is.
    /// </summary>
    public void ShowWingUpdateEffect()
    {
        m_wingUpdateEffect.SetActive(false);
        StartCoroutine(ShowWingUpdateEffectDelay());
    }

    IEnumerator ShowWingUpdateEffectDelay()
    {
        yield return new WaitForFixedUpdate();
        m_wingUpdateEffect.SetActive(true);
    }

    /// <summary>
    /// Uses the same off-then-on pattern as ShowWingUpdateEffect, here for the level-up effect.
    /// </summary>
    public void ShowLevelUpEffect()
    {
        m_levelUpEffect.SetActive(false);
        StartCoroutine(ShowLevelUpEffectDelay());
    }
    IEnumerator ShowLevelUpEffectDelay()
    {
        yield return new WaitForFixedUpdate();
        m_levelUpEffect.SetActive(true);
    }

    #endregion 显示

    #region 特效

    /// <summary>
    /// Activates the effect parent, the effect object and its ParticleSystem. The object must carry
    /// the ParticleSystem itself, not on a child.
    /// </summary>
    void ShowEffect(GameObject ob)
    {
        m_effectsParent.gameObject.SetActive(true);
        ob.SetActive(true);
        ob.GetComponent<ParticleSystem>().Play();
    }

  
    /// <summary>
    /// Stops and hides each direct child of parent whose name contains chuchang, and each such
    /// child must have a ParticleSystem. Other children and deeper descendants are left alone.
    /// </summary>
    public void HideChuChangEffect(Transform parent)
    {
		for(int i = 0; i < parent.childCount; i++)
        {
			if(parent.GetChild(i).name.Contains("chuchang"))
			{
				parent.GetChild(i).GetComponent<ParticleSystem>().Stop();
				parent.GetChild(i).gameObject.SetActive(false);
			}
		}
    }

    /// <summary>
    /// Stops and hides the wing-update and level-up effects; Hide calls this.
    /// </summary>
    void HideOtherEffect()
    {
        m_wingUpdateEffect.GetComponent<ParticleSystem>().Stop();
        m_wingUpdateEffect.SetActive(false);

        m_levelUpEffect.GetComponent<ParticleSystem>().Stop();
        m_levelUpEffect.SetActive(false);
    }
	#endregion

	#region 声音播放

	/// <summary>
	/// IDs 1 to 5 play sounds 300 to 304, that is the ID plus 299; any other ID plays nothing.
	/// </summary>
	void PlayChuChangSound()
	{	
		switch(m_selectAvatarID)
		{
		case 1:
		  AudioManager.Play(300);
		  break;
		case 2:
		  AudioManager.Play(301);
		  break;
		case 3:
		  AudioManager.Play(302);
		  break;
		case 4:
		  AudioManager.Play(303);
		  break;
		case 5:
		  AudioManager.Play(304);
		  break;
		}
	}

	#endregion

	#region 点击回调

	/// <summary>
	/// 角色头像点击回调
	/// </summary>
	/// <param name="index"></param>
	public void OnIconsClick(int index)
    {
        // While a recharge is in progress the click is ignored, and button audio is switched back
        // on.
        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging == true)
        {
            SingletonBehaviour<AudioManager>.Instance.isBtnAudioEnable = true;
            return;
        }

		// Before switching, a preview on the previous avatar is cancelled; selectAvatarIndex still
		// holds the old position here. This applies in the actor menu when EnableGoldenArmour is 1
		// and that avatar's model ID is 1005 or below.
		if (PopupGiftPakegeManage.Instance.EnableGoldenArmour==1 && SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu && DataPool.Player.mainMenuAvatarModeIDs[SingletonBehaviour<DataPool>.Instance.selectAvatarIndex] <= 1005)
		{
			this.OnCancelPreviewBtnClick();
		}

        // id keeps the previous selection, so the end of the method can tell whether the avatar
        // changed.
        int id = this.m_selectAvatarID;
		if (!CheckCanSelectAvatar(this.avatarOrder[index]))
        {
            UI_Hint.Show(CommonFunc.getCN("ComingSoon"), UI_Hint.IconType.Exclamation);
            return;
        }
		// index is a position in avatarOrder, and the ID passed on is avatarOrder[index]; for
		// example, position 0 selects ID 4.
		SingletonBehaviour<DataPool>.Instance.selectAvatarIndex = index;
		this.SelectAvatar(this.avatarOrder[index]);
		this.m_mainMenuRightTP.GetComponent<MainMenuRight>().SetAudioTriggers(index);
		// After selecting, an owned avatar that meets the same actor-menu condition switches
		// straight to the preview model. If it has wings, they are shown on the second model too.
		if (PopupGiftPakegeManage.Instance.EnableGoldenArmour == 1 && SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu && DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] <= 1005 && DataPool.Player.ContainAvatar(this.m_selectAvatarID))
		{
			this.OnPreviewBtnClick();//点击按钮触发抠图
            if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] != 0)
            {
				this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(1).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
            }
		}
        // Audio triggers use the clicked position directly; the block below sets them again from
        // DataPool.Player.avatarOrder.
        SetBottomBtnAudioTriggers(index);

        if (EventTimer.Exist(m_mulTouchTimer))
        {
            EventTimer.Delete(m_mulTouchTimer, false);
        }

		// Animation and voice play only when the avatar actually changed, or at guide step 5
		// whether it changed or not.
		if (id != this.avatarOrder[index] || GuideManager.guideStep == 5)
		{
            // For an owned avatar whose model ID is above 1005 and that has a second model, that
            // model is used for the animation below through tempGoldAvatar.
            if (this.m_avatarModeParent.GetChild(this.currentAvatarIndex).childCount > 1 && DataPool.Player.ContainAvatar(this.m_selectAvatarID) && DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] > 1005)
			{
				this.tempGoldAvatar = this.m_avatarModeParent.GetChild(this.currentAvatarIndex).GetChild(1).gameObject;
			}
			this.SetBottomBtnAudioTriggers (DataPool.Player.avatarOrder.IndexOf (this.m_selectAvatarID));
        	AudioManager.PlayAvatarVoice(m_currentMainMenuBottomBtnAudioID);
			// Picks a skill by its local number for each menu: 1 in the actor menu; 2 in the skill
			// menu, or 3 for ID 1; 3 in the wings menu, or 2 for ID 1. Other menus play the intro
			// animation instead.
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu)
			{
                int skillId = GetSkillidOfAvatar(1);
				this.PlaySkillAnimator(skillId);
			}
			else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.SkillMenu)
			{
				int skillId = 0;
				if(m_selectAvatarID != 1)
				{
					skillId = GetSkillidOfAvatar(2);
				}
				else
				{
					skillId = GetSkillidOfAvatar(3);
				}
				this.PlaySkillAnimator(skillId);
			}
			else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
			{
                int skillId = 0;
                if (m_selectAvatarID != 1)
                {
                    skillId = GetSkillidOfAvatar(3);
                }
                else
                {
                    skillId = GetSkillidOfAvatar(2);
                }
                this.PlaySkillAnimator(skillId);
			}
			else
				this.PlayChuchangAnimator();
		}
	}

    /// <summary>
    /// Plays the ChuChang state on layer 0 of the model being shown, together with its effect and
    /// sound, unless that state is already playing. index is the avatarOrder position, so ID 1 uses
    /// m_effectsPrefab[3].
    /// </summary>
    public void PlayChuchangAnimator()
    {
		int index = this.avatarOrder.IndexOf(this.m_selectAvatarID);
		Animator ani;
		// tempGoldAvatar, when set, replaces child 0 of the selected model; it is cleared at the
		// end whether or not the animation started.
		if(this.tempGoldAvatar != null)
		{
			ani = this.tempGoldAvatar.transform.GetComponent<Animator>();
		}
		else
		{
			ani = this.m_avatarModes[this.avatarOrder[index]].transform.GetChild(0).GetComponent<Animator>();
		}
		if(!ani.GetCurrentAnimatorStateInfo(0).IsName("ChuChang"))
		{
			ani.Play("ChuChang");
			this.HideChuChangEffect(this.m_effectsParent);
			this.ShowEffect(this.m_effectsPrefab[index]);
			this.PlayChuChangSound();
		}
        this.tempGoldAvatar = null;
	}

	/// <summary>
	/// Takes a global skill ID and turns it back into the avatar's own trigger name. For ID 2 and
	/// skill 7 the trigger is skill + (7-(2-1)*4) = skill3. Effect and sound play only when the
	/// animator is not already in a state with that name.
	/// </summary>
	public void PlaySkillAnimator(int avatarSkillId)
    {
		this.HideChuChangEffect(this.m_effectsParent);
		int index = this.avatarOrder.IndexOf(this.m_selectAvatarID);
		Animator ani;
		if(this.tempGoldAvatar != null)
		{
			ani = this.tempGoldAvatar.transform.GetComponent<Animator>();
		}
		else
		{
			ani = this.m_avatarModes[this.avatarOrder[index]].transform.GetChild(0).GetComponent<Animator>();
        }
        string trigger = "skill" + Convert.ToString(avatarSkillId - (this.avatarOrder[index] - 1) * 4);
		if (!ani.GetCurrentAnimatorStateInfo (0).IsName (trigger)) 
		{
			ani.SetTrigger (trigger);
			AvatarSkill skill = ani.GetComponent<AvatarSkill>();
			skill.PlayEffect(avatarSkillId);
			skill.PlaySound(avatarSkillId);
		}
        // Clearing it means a preview model drives only one animation call.
        this.tempGoldAvatar = null;
    }

    /// <summary>
    /// Hides the skill effect on child 0 of the selected model; it does not consult tempGoldAvatar.
    /// </summary>
    public void StopSkillAnimator()
    {
        int index = this.avatarOrder.IndexOf(this.m_selectAvatarID);
            Animator ani = this.m_avatarModes[this.avatarOrder[index]].transform.GetChild(0).GetComponent<Animator>();
            AvatarSkill skill = ani.GetComponent<AvatarSkill>();
            skill.HideEffect();
    }

    private void OnPlayerSettingClick()
    {
        UI_Manager.ChangePanel(UI_Manager.PanelType.PlayerPropPanel, false);
    }

    private void OnMonthCardButtonClick()
    {
         
    }

    private void OnVIPButtonClick()
    {
        
    }

	#endregion

	#region UI面板机制

    /// <summary>
    /// Tween-finish handler. Swapping from and to makes the next play run the other way, so one
    /// tween moves the left node out and back. If it finishes away from the main menu, the node is
    /// hidden.
    /// </summary>
    public void MainMenuLeftNodeMoveFinish()
	{
        //反转_from和_to的值
        Vector3 temp = this.m_mainMenuLeftTP.from;
        this.m_mainMenuLeftTP.from = this.m_mainMenuLeftTP.to;
        this.m_mainMenuLeftTP.to = temp;

        if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.MainMenu)
		{
			this.m_mainMenuLeftTP.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// Performs the same swap for the right node. Back on the main menu, all five cloned sub-panels
    /// are hidden because they sit under m_UIRightNode; elsewhere the node itself is hidden and the
    /// panel for the current node opens.
    /// </summary>
    public void MainMenuRightNodeMoveFinish()
	{
		//反转_from和_to的值
		Vector3 temp = this.m_mainMenuRightTP.from;
		this.m_mainMenuRightTP.from = this.m_mainMenuRightTP.to;
		this.m_mainMenuRightTP.to = temp;

        if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.MainMenu)
        {
            m_mainMenuRightTP.gameObject.SetActive(false);
        }
        else
		{
			//由于主界面节点设置了不销毁，需要对拥有的节点手动更新一次，这样可能显示错误，需要手动隐藏，没有则不管）
			this.m_playerLevelUpView.gameObject.SetActive(false);
			this.m_skillView.gameObject.SetActive(false);
			this.m_wingPanel.gameObject.SetActive(false);
			this.m_weaponPanel.gameObject.SetActive(false);
			this.m_recommendView.gameObject.SetActive(false);
		}

		//打开相应面板
		this.ShowBigMask1(false);
        switch (SingletonBehaviour<DataPool>.Instance.m_currentNode)
        {
		    case NodeType.ActorMenu: 
				m_playerLevelUpView.Show();                               
                break;
            case NodeType.WingsMenu:
				m_wingPanel.Show();	                             
                break;
            case NodeType.SkillMenu:                            
                m_skillView.Show(); 
                break;
            case NodeType.WeaponMenu: 
				m_weaponPanel.Show();                                
                break;
            // Entering the recommend menu also starts the camera tweens and raises
            // EnterRecommendViewEvent.
            case NodeType.RecommendMenu:                         
                m_recommendView.Show();
                GoRecommendViewTPs();
                if (EnterRecommendViewEvent != null)
                    EnterRecommendViewEvent(this, new EventArgs());
                break;
            case NodeType.SelectLevel:                          
                break;
        }
        if (ExitMainMenuViewEvent != null)
        {
            ExitMainMenuViewEvent(this, new EventArgs());
        }

        // Passes 2 first and the new node second; BackToAvatarChoicePanel passes the left-behind
        // node first and 2 second.
        UI_Manager.PopupGiftPakege(2, (int)SingletonBehaviour<DataPool>.Instance.m_currentNode, UI_Manager.PanelType.ChoiceAvatarPanel);
    }
    public void PlayerLevelUpNodeMoveFinish()
	{
		
	}
    public void SkillNodeMoveFinish()
	{
		
	}
    public void WingsNodeMoveFinish()
	{
		
	}
    public void WeaponNodeMoveFinish()
    {
		
    }

    /// <summary>
    /// 将要操作的界面实例化到主菜单的右边  解决主界面隐藏时候操作其他界面的问题
    /// </summary>
    void NodeClone(GameObject prefab, Vector2 pos)
    {
        // Instantiates prefab under m_UIRightNode at unit scale and local position pos.
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = m_UIRightNode;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = pos;

        #region 还需要将操作的界面先实例化
        // The field is chosen by the prefab's asset name. A prefab with any other name is still
        // cloned, but no field points at the clone.
        string name = prefab.name;
        switch (name)
        {
            case "PlayerLevelUpPre":
                m_playerLevelUpView = go.GetComponent<PlayerLevelUpView>();
                break;
            case "SkillPanel":
                m_skillView = go.GetComponent<SkillViewModel>();
                break;
            case "NewWingPanel":
                m_wingPanel = go.GetComponent<UI_NewWingPanel>();
                break;
            case "WeaponPanel":
                m_weaponPanel = go.GetComponent<WeaponManager>();
                break;
            case "RecommendView":
                m_recommendView = go.GetComponent<RecommendViewScript>();
                break;
            default:
                break;
        }
        #endregion
    }

    #endregion

   

    #region 按钮交互面板
    /// <summary>
    /// 主菜单角色按钮回调
    /// </summary>
    public void AvatarBottomBtnCallBack()
	{
        // Does nothing during a recharge. Otherwise the action depends on the current node and on
        // whether the player owns the selected avatar.
        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging==true)
        {
            return;
        }

		if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu)
		{
            // Main menu: an owned avatar opens the actor menu through MainMenuRight. Otherwise a
            // purchase is tried with this method as the follow-up callback, and a result of 1
            // refreshes icons, info bar, bottom button and price and replays the intro.
            if (DataPool.Player.ContainAvatar(this.m_selectAvatarID))
            {
                this.m_mainMenuRightTP.gameObject.GetComponent<MainMenuRight>().OnActorBtnClick();
            }
            else
            {
                if (CommonFunc.BuyAvatar(this.m_selectAvatarID, new UnityAction(this.AvatarBottomBtnCallBack), 2) == 1)
                {
                    this.RefreshIcons();
                    this.avatarInfoBar.Refresh();
                    this.RefreshAvatarBottomBtn();
                    this.RefreshBottomPrice();
                    this.PlayChuchangAnimator();
                    AudioManager.PlayAvatarVoice(m_currentMainMenuBottomBtnAudioID);
                }
            }
            AudioManager.PlayAvatarVoice(m_currentMainMenuBottomBtnAudioID);
		}
		else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu)
		{
            if (DataPool.Player.ContainAvatar(this.m_selectAvatarID))
            {
				// Actor menu, owned avatar: with EnableGoldenArmour 1 and a model ID of 1005 or
				// below, a recharge starts using the RMB value of the level-1, type-2 weapon row.
				// Otherwise the level-up view levels the avatar up. A locked avatar goes to the
				// level-up view's buy flow.
				if(PopupGiftPakegeManage.Instance.EnableGoldenArmour==1 && DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] <= 1005)
				{
					int weaponID = SheetManager.WeaponConfig.FindByroleId_level_weaponType(this.m_selectAvatarID, 1, 2).RMB;
					SingletonBehaviour<DataPool>.Instance.RechargeBegin(5, this.m_selectAvatarID, weaponID, 0);
				}
				else
				{
					this.m_playerLevelUpView.gameObject.GetComponent<PlayerLevelUpView>().ClickToLevelUp();
				}
            }
            else
            {
				this.m_playerLevelUpView.gameObject.GetComponent<PlayerLevelUpView>().ClickToBuyAvatar(true);				
            }
		}
		else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
        {
            // Wings menu: level 0 buys the wings. Any other level refreshes the button and price
            // first and then levels up.
            UI_NewWingPanel wings = this.m_wingPanel.gameObject.GetComponent<UI_NewWingPanel>();
            int level = SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1];
            if (level == 0)
            {
                wings.OnBuyWingClick();
            }
            else
            {
                this.RefreshAvatarBottomBtn();
                this.RefreshBottomPrice();
                wings.OnLevelupClick();
            }
		}
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.SkillMenu)
        {
            // Skill menu: tries the purchase with type 4, and on a result of 1 refreshes the same
            // way the main menu does.
            if (CommonFunc.BuyAvatar(this.m_selectAvatarID, new UnityAction(this.AvatarBottomBtnCallBack), 4) == 1)
			{
				this.RefreshIcons();
				this.avatarInfoBar.Refresh();
				this.RefreshAvatarBottomBtn();
				this.RefreshBottomPrice();
				this.PlayChuchangAnimator();
				AudioManager.PlayAvatarVoice(m_currentMainMenuBottomBtnAudioID);
			}
        }
    }
    /// <summary>
    /// 刷新角色按钮
    /// </summary>
    public void RefreshAvatarBottomBtn()
    {
        // Sets defaults first: general label on, wings label off, slide tween and effect running.
        // The branches below then turn off or relabel only what they need.
        m_bottomBtnLabel.gameObject.SetActive(true);
        m_bottomWingsBtnLabel.gameObject.SetActive(false);
        m_bottoBtnTP.enabled = true;
        m_bottoBtnEff.SetActive(true);
        // In the store, the node the store was opened from stands in for the current node when
        // checking for the actor menu.
        NodeType storeNode = NodeType.None;
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.Store)
        {
            storeNode=UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel).fromUI;
        }
        // The static lastNodeType and m_node fields let this layout apply while a popup covers the menu.
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu || SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu || 
            PointOutScript.lastNodeType == NodeType.ActorMenu || BuyAvatarTipScript.m_node == NodeType.MainMenu || storeNode == NodeType.ActorMenu)
        {
            // In the actor menu the button is parked at its tween start, with the slide and effect
            // off.
            if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu)
            {
                m_bottoBtnTP.transform.localPosition = m_bottoBtnTP.from;
                m_bottoBtnTP.enabled = false;
                m_bottoBtnEff.SetActive(false);
            }
            else
            {
				m_previewButtons.SetActive(false);//p2 不会进入主界面预览

            }
            if (DataPool.Player.ContainAvatar(this.m_selectAvatarID))
            {
                m_previewButtons.SetActive(false);

                // Shows the level-up path for an owned avatar when golden armour is off, the model
                // ID is above 1005, or the node is the main menu or buy tip. At max level the
                // button and cost hide and full-level shows; below max the label becomes
                // LabelShengji.
                if (PopupGiftPakegeManage.Instance.EnableGoldenArmour == 0 || DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] > 1005 || SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu ||
                    SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.BuyAvatarTip)
                {
                    if ((int)DataPool.Player.GetAvatar(this.m_selectAvatarID).Level >= AvatarData.GetMaxLevel())
                    {
                        m_bottomBtn.gameObject.SetActive(false);
                        m_costNode.gameObject.SetActive(false);
                        m_bottomFullLv.SetActive(true);
                    }
                    else //主界面 浩劫礼物回来  飞行角色界面，点击人物选择界面主界面角色按钮可以升级  pp2，主界面不需要升级按钮
                    {
                        m_bottomBtn.gameObject.SetActive(true);
                        m_bottomFullLv.SetActive(false);
                        m_bottomBtnLabel.spriteName = "LabelShengji";
                        m_bottomBtnLabel.MakePixelPerfect();
                        m_bottomBtnEffect.SetActive(false);
                        m_bottoBtnTP.transform.localPosition = m_bottoBtnTP.from;
                        m_bottoBtnTP.enabled = false;
                        m_bottoBtnEff.SetActive(false);
                    }
                }
                else if(SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu || storeNode == NodeType.ActorMenu)
                {
                    //主界面 浩劫礼物回来  飞行角色界面，点击人物选择界面主界面角色按钮可以升级  pp2，主界面不需要升级按钮
                    m_bottomBtn.gameObject.SetActive(true);
                    // Owned avatar with the base model under golden armour in the actor menu, or
                    // in the store opened from it: bill button type 1 gives ButtonLingQu_1, any
                    // other type gives ButtonEvolve.
                    m_bottomFullLv.SetActive(false);
                    if (CommonFunc.GetBillButtonType() == 1)
                    {
                        m_bottomBtnLabel.spriteName = "ButtonLingQu_1";
                    }
                    else
                    {
                        m_bottomBtnLabel.spriteName = "ButtonEvolve";
                    }
                    m_bottomBtnLabel.MakePixelPerfect();
                    m_bottomBtnLabel.MakePixelPerfect();
                    m_bottomBtnEffect.SetActive(false);
                    m_bottoBtnTP.transform.localPosition = m_bottoBtnTP.from;
                    m_bottoBtnTP.enabled = false;
                    m_bottoBtnEff.SetActive(false);
                }
            }
            else
            {
                // Avatar not owned: the button and its effect are shown, labelled ButtonBuy, or
                // ButtonLingQu_1 for bill type 1. In the actor menu with golden armour on, preview
                // button child 0 shows when the model has only its base, and child 1 when the
                // second model is active.
                m_bottomBtn.gameObject.SetActive(true);
                m_bottomFullLv.SetActive(false);
                if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu)
                {
					if(CommonFunc.GetBillButtonType() == 1)
					{
						m_bottomBtnLabel.spriteName = "ButtonLingQu_1";
					}
					else
					{
						m_bottomBtnLabel.spriteName = "ButtonBuy";
					}
                }
                else if(SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu)
				{
					if(CommonFunc.GetBillButtonType() == 1)
					{
						m_bottomBtnLabel.spriteName = "ButtonLingQu_1";
					}
					else
					{
						m_bottomBtnLabel.spriteName = "ButtonBuy";
					}
					if (PopupGiftPakegeManage.Instance.EnableGoldenArmour == 1)
					{
						m_previewButtons.SetActive(true);
                        //此处判断防止不启动模板创建此时没有第二个孩子
                        if (this.m_avatarModeParent.GetChild(this.currentAvatarIndex).childCount == 1)
						{
							m_previewButtons.transform.GetChild(0).gameObject.SetActive(true);
							m_previewButtons.transform.GetChild(1).gameObject.SetActive(false);
						}
						else if (this.m_avatarModeParent.GetChild(this.currentAvatarIndex).GetChild(1).gameObject.activeSelf)
						{
							m_previewButtons.transform.GetChild(0).gameObject.SetActive(false);
							m_previewButtons.transform.GetChild(1).gameObject.SetActive(true);
						}
				    }
                }
                m_bottomBtnEffect.SetActive(true);
                m_bottomBtnLabel.MakePixelPerfect();
            }
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
        {
            // Wings menu: level 0 shows the wings label. A level equal to the Wings sheet's row
            // count for the avatar counts as full; for example, with 10 rows level 10 is full.
            // Anything in between shows LabelShengji on the general label.
            m_bottoBtnTP.transform.localPosition = m_bottoBtnTP.from;
            m_bottoBtnTP.enabled = false;
            m_bottoBtnEff.SetActive(false);

            int level = SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1];
            int maxLevel = SheetManager.Wings.FindByAvatarID(this.m_selectAvatarID).Count;
            if (level == 0)
            {
                m_bottomBtn.gameObject.SetActive(true);
                m_bottomFullLv.SetActive(false);
				m_bottomBtnEffect.SetActive(true);
                m_bottomBtnLabel.gameObject.SetActive(false);
                m_bottomWingsBtnLabel.gameObject.SetActive(true);
				if(CommonFunc.GetBillButtonType() == 1)
				{
					m_bottomWingsBtnLabel.spriteName = "ButtonLingQu_1";
				}
				else
				{
                	m_bottomWingsBtnLabel.spriteName = "Buttonjuexing";
				}
                m_bottomBtnLabel.MakePixelPerfect();
            }
            else if (level == maxLevel)//翅膀满级
            {
                m_bottomBtn.gameObject.SetActive(false);
                m_costNode.gameObject.SetActive(false);
                m_bottomFullLv.SetActive(true);
            }
            else
            {
                m_bottomBtn.gameObject.SetActive(true);
                m_bottomFullLv.SetActive(false);
                m_bottomBtnLabel.spriteName = "LabelShengji";
                m_bottomBtnEffect.SetActive(false);
                m_bottomBtnLabel.MakePixelPerfect();
                m_bottomBtnLabel.gameObject.SetActive(true);
                m_bottomWingsBtnLabel.gameObject.SetActive(false);
            }
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.SkillMenu || PointOutScript.lastNodeType == NodeType.MainMenu)//皇冠只有未激活的人物有
        {
            // Skill menu, or a point-out opened from the main menu: a locked avatar gets a buy
            // button with its price; an owned one gets no button or cost.
            if (!DataPool.Player.ContainAvatar(this.m_selectAvatarID))
            {
                m_bottomBtn.gameObject.SetActive(true);
                m_bottomBtnLabel.spriteName = "ButtonBuy";
                m_bottomBtnLabel.MakePixelPerfect();
                m_bottomBtnEffect.SetActive(true);
                m_costNode.gameObject.SetActive(true);
                RefreshBottomPrice();
            }
            else
            {
                m_bottomBtn.gameObject.SetActive(false);
                m_costNode.gameObject.SetActive(false);
            }
            m_bottomFullLv.SetActive(false);
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
        {
			// The recommend menu uses its own bottom button, so the shared one is hidden there.
			m_bottomBtn.gameObject.SetActive(false);
		  	m_costNode.gameObject.SetActive(false);
			m_bottomFullLv.SetActive(false);
        }
        m_bottomWingsBtnLabel.MakePixelPerfect();
    }
    /// <summary>
    /// 刷新推荐界面底部按钮动画

    /// </summary>
    public void RefreshBottomRecommendBtn()
    {
		// Acts only in the recommend menu or in a point-out opened from it; anywhere else the
		// recommend button is hidden. The view's isWeapon flag chooses weapon or wing state, and
		// at max level the full-level node shows instead of the button.
		if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu || PointOutScript.lastNodeType == NodeType.RecommendMenu)
		{
			if (m_recommendView.isWeapon)
			{
				if (m_recommendView.isWeaponLevelMax)
				{
					m_bottomFullLv.SetActive(true);
					m_bottomRecommendBtn.SetActive(false);
				}
				else
				{
					m_bottomFullLv.SetActive(false);
                    // Buying a weapon: bill type 1 uses the ButtonLingQu_1 sprite; any other type
                    // hides the recommend button.
                    if (m_recommendView.isCheckToBuyWeapon)
                    {
						if (CommonFunc.GetBillButtonType() == 1)
						{
							m_bottomRecommendBtnLabel.spriteName = "ButtonLingQu_1";
						}
						else
						{
							m_bottomRecommendBtnLabel.spriteName = "ButtonEvolve";
							m_bottomRecommendBtnLabel.MakePixelPerfect();
							m_bottomRecommendBtn.SetActive(false);
						}
                        m_bottomRecommendBtnLabel.MakePixelPerfect();
                    }
					else
					{
						if (CommonFunc.GetBillButtonType() == 1)
						{
							m_bottomRecommendBtnLabel.spriteName = "ButtonLingQu_1";
						}
						else
						{
							m_bottomRecommendBtnLabel.spriteName = "ButtonFullStrengthen";
						}
                    	m_bottomRecommendBtnLabel.MakePixelPerfect();
					}
                    m_bottomRecommendBtnLabel.MakePixelPerfect();
                    RefreshBottomPrice();
				}
			}
			else
			{
				// The wing branch shows the button, picks a sprite from the purchase state and
				// bill type, and then refreshes the price.
				if (m_recommendView.isWingLevelMax)
				{
					m_bottomFullLv.SetActive(true);
					m_bottomRecommendBtn.SetActive(false);
				}
				else
				{
					m_bottomFullLv.SetActive(false);
					m_bottomRecommendBtn.SetActive(true);
					if (m_recommendView.isCheckToBuyWing)
					{
						if (CommonFunc.GetBillButtonType() == 1)
						{
							m_bottomBtnLabel.spriteName = "ButtonLingQu_1";
						}
						else
						{
                        	m_bottomRecommendBtnLabel.spriteName = "Buttonjuexing";
						}
                    }
                    else
                    {
						if (CommonFunc.GetBillButtonType() == 1)
						{
							m_bottomBtnLabel.spriteName = "ButtonLingQu_1";
						}
						else
						{
							m_bottomRecommendBtnLabel.spriteName = "ButtonFullLv";
						}
					}
					m_bottomBtnLabel.MakePixelPerfect();
					m_bottomRecommendBtnLabel.MakePixelPerfect();
					RefreshBottomPrice();
				}
            }
        }
        else
        {
            m_bottomRecommendBtn.SetActive(false);
        }
    }
    /// <summary>
    /// 推荐界面底部按钮回调
    /// </summary>
    public void OnBottomRecommendBtnClick()
    {
        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging == true)
        {
            return;
        }
        m_recommendView.CheckButtonOnClick(true);
    }

    /// <summary>
    /// 刷新底部价格
    /// </summary>
    public void RefreshBottomPrice()
    {
        // The recommend price and full-level nodes start hidden. The cost source depends on the
        // node, where a point-out's lastNodeType or the store's origin node counts as that node;
        // RefreshCostNode turns the currency type and count into the display.
        m_bottomRecommendFullLv.SetActive(false);
        m_bottomRecommendCostNode.SetActive(false);
        NodeType storeNode = NodeType.None;
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.Store)
        {
            storeNode = UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel).fromUI;
        }
        // This is a separate check, not part of the chain below: a locked avatar in the skill menu
        // shows its buy price and type from the AvatarBasic sheet.
        if ((SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.SkillMenu || PointOutScript.lastNodeType == NodeType.SkillMenu) )
        {
            if (!DataPool.Player.ContainAvatar(this.m_selectAvatarID))
            {
                int count = 0;
                int id = 0;
                m_costNode.SetActive(true);

                count = SheetManager.AvatarBasic.FindByID(this.m_selectAvatarID).BuyPrice;
                id = SheetManager.AvatarBasic.FindByID(this.m_selectAvatarID).BuyType;
                RefreshCostNode(m_costNode, id, count);
            }
        }
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu || SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu || PointOutScript.lastNodeType == NodeType.ActorMenu || storeNode == NodeType.ActorMenu)
        {
            m_costNode.SetActive(true);
            int count = 0;
            int id = 0;
            if (DataPool.Player.ContainAvatar(this.m_selectAvatarID))
            {
                // Owned avatar: shows the upgrade cost for its current level from AvatarUpgrade,
                // hiding the cost node at max level or on the main menu. With golden armour and
                // the base model outside the main menu, the level-1, type-2 weapon row is used
                // instead, with BillCost as the type and RMB as the count.
                if (PopupGiftPakegeManage.Instance.EnableGoldenArmour == 0 || DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] > 1005 || SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu)
                {
                    if ((int)DataPool.Player.GetAvatar(this.m_selectAvatarID).Level >= AvatarData.GetMaxLevel() || SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.MainMenu)
                    {//角色此时满级则隐藏掉所有的价格  主界面价格隐藏
                        m_costNode.SetActive(false);
                    }
                    int level = (int)DataPool.Player.GetAvatar(this.m_selectAvatarID).Level;
                    SheetManager.AvatarUpgradeRow row = SheetManager.AvatarUpgrade.FindByAvatarID_Level(this.m_selectAvatarID, level);
                    id = row.UpgradeCostType;
                    count = row.UpgradeCost;
                }
                else
                {
                    SheetManager.WeaponConfigRow row = SheetManager.WeaponConfig.FindByroleId_level_weaponType(this.m_selectAvatarID,1,2);
					id = row.BillCost;
                    count = row.RMB;
                }
            }
            else
            {
                // Locked avatar: shows the buy type and price from AvatarBasic.
                id = SheetManager.AvatarBasic.FindByID(this.m_selectAvatarID).BuyType;
                count = SheetManager.AvatarBasic.FindByID(this.m_selectAvatarID).BuyPrice;
            }
            RefreshCostNode(m_costNode, id, count);
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu || PointOutScript.lastNodeType == NodeType.WingsMenu ||storeNode == NodeType.WingsMenu)
        {
            // Wings: the cost node's visibility follows the full-level node. Level 0 prices the
            // level-1 row's iRMB with type 2, and a level below the row count uses that level's
            // cost type and cost; at full level the type and count stay 0.
            int level = SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1];
            int maxLevel = SheetManager.Wings.FindByAvatarID(this.m_selectAvatarID).Count;
            if (!this.m_bottomFullLv.activeSelf)
            {
                m_costNode.gameObject.SetActive(true);
            }
            else
            {
                m_costNode.gameObject.SetActive(false);
            }
            int id = 0;
            int count = 0;
            if (level == 0)
            {
                id = 2;
                count = SheetManager.Wings.FindByAvatarID_Level(this.m_selectAvatarID,1).iRMB;
            }
            else if (level < maxLevel)
            {
                id = SheetManager.Wings.FindByAvatarID_Level(this.m_selectAvatarID, level).iCostType;
                count = SheetManager.Wings.FindByAvatarID_Level(this.m_selectAvatarID, level).iUsingCost;
            }
            RefreshCostNode(m_costNode, id, count);
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WeaponMenu || PointOutScript.lastNodeType == NodeType.WeaponMenu)
        {
            m_costNode.SetActive(false);
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.BuyAvatarTip)
        {
            // The buy tip only hides the cost, and only for an owned avatar.
            if (DataPool.Player.ContainAvatar(this.m_selectAvatarID))
            {
                m_costNode.SetActive(false);
            }
        }
        else if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu || PointOutScript.lastNodeType == NodeType.RecommendMenu)
        {
			// Recommend menu: the shared cost and full-level nodes hide and the recommend nodes
			// take their place.
			m_costNode.SetActive(false);
			m_bottomFullLv.SetActive(false);
			if (m_recommendView.isWeapon)
			{
				// The weapon level index is ID-1. At max level the recommend full-level node stays
				// hidden inside the recommend menu itself, and shows when reached through a
				// point-out.
				int level = SingletonBehaviour<DataPool>.Instance.playerUnit.m_moneyWeaponLevel[this.m_selectAvatarID - 1];
				int maxLevel = DataPool.Player.MoneyWeaponLevelMax();
				if (level >= maxLevel)
				{
					if(SingletonBehaviour<DataPool>.Instance.m_currentNode==NodeType.RecommendMenu)
					{
						m_bottomRecommendFullLv.SetActive(false);
					}
					else
					{
						m_bottomRecommendFullLv.SetActive(true);
					}
					m_bottomRecommendCostNode.SetActive(false);
				}
				else
				{
					m_bottomRecommendFullLv.SetActive(false);
					m_bottomRecommendCostNode.SetActive(true);
				}
				int id = 0;
				int count = 0;
				// Level 0 prices the level-1 RMB with type 2. Levels below max use that level's
				// PetalNum with type 1, which RefreshCostNode shows with the IconDiamond sprite.
				if (level == 0)
				{
					id = 2;
					count = SheetManager.WeaponConfig.FindByroleId_level_weaponType(this.m_selectAvatarID, 1, 2).RMB;
				}
				else if (level < maxLevel)
				{
					id = 1;
					count = SheetManager.WeaponConfig.FindByroleId_level_weaponType(this.m_selectAvatarID,level,2).PetalNum;
				}
                RefreshCostNode(m_bottomRecommendCostNode, id, count);
			}
			else
			{
				// The wing maximum here comes from DataPool.wingMaxLevel, not from the sheet row
				// count that the wings menu uses. Both price cases use type 2: the level-1 iRMB at
				// level 0, and the current level's iMaxRMB after that.
				int level = SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1];
				int maxLevel = DataPool.wingMaxLevel;
				if (level >= maxLevel)
				{
					m_bottomRecommendFullLv.SetActive(true);
					m_bottomRecommendCostNode.SetActive(false);
				}
				else
				{
					m_bottomRecommendFullLv.SetActive(false);
					m_bottomRecommendCostNode.SetActive(true);
				}
				int id = 0;
				int count = 0;
				if (level == 0)
				{
                    id = 2;
                    count = SheetManager.Wings.FindByAvatarID_Level(this.m_selectAvatarID, 1).iRMB;
                }
                else if (level < maxLevel)
                {
                    id = 2;
                    count = SheetManager.Wings.FindByAvatarID_Level(this.m_selectAvatarID, level).iMaxRMB;
                }
                RefreshCostNode(m_bottomRecommendCostNode, id, count);
			}
        }
    }
    /// <summary>
    /// 刷新底部价格节点
    /// </summary>
    /// <param name="a"></param>
    /// <param name="id"></param>
    /// <param name="count"></param>
    void RefreshCostNode(GameObject a, int id, int count)
    {
        // a must have the children NotRmbNode, holding a Currency sprite and a Price label, and
        // RmbNode, which is a UILabel. Type 2 shows RmbNode with the count followed by 元. Any
        // other type shows NotRmbNode with IconGold for 0 or IconDiamond otherwise, and text such
        // as x 120 for a count of 120.
        if (id != 2)
        {
            // In the recommend menu the non-RMB node is kept hidden.
            if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
            {
                a.transform.FindChild("NotRmbNode").gameObject.SetActive(false);
            }
            else
            {
                a.transform.FindChild("NotRmbNode").gameObject.SetActive(true);
            }
            a.transform.FindChild("RmbNode").gameObject.SetActive(false);

            UISprite currencySpr = a.transform.FindChild("NotRmbNode").FindChild("Currency").GetComponent<UISprite>();
            UILabel priceLabel = a.transform.FindChild("NotRmbNode").FindChild("Price").GetComponent<UILabel>();
            if (id == 0)
            {
                currencySpr.spriteName = "IconGold";
            }
            else
            {
                currencySpr.spriteName = "IconDiamond";
            }
            priceLabel.text = "x " + count.ToString();
        }
        else
        {
            a.transform.FindChild("NotRmbNode").gameObject.SetActive(false);
			// Recommend-menu weapon prices hide the RMB node as well.
			if(SingletonBehaviour<DataPool>.Instance.m_currentNode==NodeType.RecommendMenu)
			{
				if (m_recommendView.isWeapon)//推荐界面的武器不显示勾
				{
					a.transform.FindChild("RmbNode").gameObject.SetActive(false);
				}
				else
				{
					a.transform.FindChild("RmbNode").gameObject.SetActive(true);
				}
			}
			else
			{
				a.transform.FindChild("RmbNode").gameObject.SetActive(true);
			}
            a.transform.FindChild("RmbNode").GetComponent<UILabel>().text = count + "元";
        }
    }

	/// <summary>
	/// 设置主界面中隐藏中间角色和状态条
	/// </summary>
	/// <param name="b"></param>
	public void ShowCenter(bool b)
	{
		// Toggles the model container's parent, the info bar, the bottom button and the full-level
		// node together; the path back from the weapon menu turns them on again.
		this.m_avatarModeParent.parent.gameObject.SetActive(b);
		this.avatarInfoBar.gameObject.SetActive(b);
		this.m_bottomBtn.gameObject.SetActive(b);
		this.m_bottomFullLv.SetActive(b);
	}

    /// <summary>
    /// 从任何界面返回选人界面
    /// </summary>
    public void BackToAvatarChoicePanel()
    {
        // Reactivates the left and right main-menu nodes and the fight button, then restarts
        // tweens depending on which node it is leaving.
        this.m_mainMenuLeftTP.gameObject.SetActive(true);
        this.m_mainMenuRightTP.gameObject.SetActive(true);
        this.m_startFightBtn.SetActive(true);

        TweenPosition tp = null;

        switch (SingletonBehaviour<DataPool>.Instance.m_currentNode)
        {
            case NodeType.MainMenu:
                this.m_mainMenuLeftTP.GetComponent<TweenPosition>().enabled = true;
                this.m_mainMenuLeftTP.ResetToBeginning();
                break;
            case NodeType.ActorMenu:
				tp = null;
                break;
            case NodeType.SkillMenu:
				tp = null;
                break;
            case NodeType.WingsMenu:
                tp = null;
                // Leaving the wings or recommend menu hides the wings again when the avatar has no
                // wings, on both models if there are two.
                if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] == 0)
                {
                    if (this.m_avatarModes[this.m_selectAvatarID].transform.childCount > 1)
                    {
                        this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
                        this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(1).GetComponent<AvatarWings>().HideWings();
                    }
                    else
                    {
                        this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
                    }
                }
                SetAvatarHeadVoiceMainMenu();
                break;
            case NodeType.WeaponMenu:
				this.m_mainMenuLeftTP.GetComponent<TweenPosition>().enabled = true;
				this.m_mainMenuLeftTP.ResetToBeginning();
				tp = null;
				// Returning from the weapon menu restores the centre models, the info bar and the
				// back effects.
				this.ShowCenter (true);
				this.avatarInfoBar.Refresh();
				this.m_avatarModeBackEffect.SetActive(true);
                m_effectXuanRen.SetActive(true);
                SetAvatarHeadVoiceMainMenu();

                break;
            case NodeType.RecommendMenu:
                this.m_mainMenuLeftTP.GetComponent<TweenPosition>().enabled = true;
                this.m_mainMenuLeftTP.ResetToBeginning();
                tp = null;
                if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] == 0)
                {
                    if (this.m_avatarModes[this.m_selectAvatarID].transform.childCount > 1)
                    {
                        this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
                        this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(1).GetComponent<AvatarWings>().HideWings();
                    }
                    else
                    {
                        this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
                    }
                }

                break;
            case NodeType.SelectLevel:
                break;
        }
        if (tp != null)
		{
			tp.GetComponent<TweenPosition>().enabled = true;
			tp.ResetToBeginning();
		}
		this.m_mainMenuRightTP.GetComponent<TweenPosition>().enabled = true;
		this.m_mainMenuRightTP.ResetToBeginning();

		// The node being left is saved, and the node is set to MainMenu before the refreshes so
		// that they lay out the main-menu state. The saved node goes to the gift popup.
		NodeType curType = SingletonBehaviour<DataPool>.Instance.m_currentNode;
		SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.MainMenu;
		this.RefreshAvatarBottomBtn();
		this.RefreshBottomPrice();
		this.RefreshBottomRecommendBtn();
		this.m_giftButtons.Refresh();
        RefreshWeaponEffect();

        m_mainMenuRightTP.GetComponent<MainMenuRight>().RefreshRedPoint();

		SetBottomBtnAudioTriggers(DataPool.Player.avatarOrder.IndexOf(this.m_selectAvatarID));
    	AudioManager.PlayAvatarVoice(m_currentMainMenuBottomBtnAudioID);
		PlayChuchangAnimator();		
        UI_Manager.PopupGiftPakege((int)curType, 2, UI_Manager.PanelType.ChoiceAvatarPanel);
    }

    /// <summary>
    /// 返回按钮回调
    /// </summary>
    public void OnBackBtnClick()
	{
        // Ignored during a recharge, and also while either mask is on.
        if (SingletonBehaviour<DataPool>.Instance.m_isRecharging == true)
        {
            return;
        }
        if (m_bigMask1.activeSelf || m_bigMask2.activeSelf)
        {
            return;
        }
        switch (SingletonBehaviour<DataPool>.Instance.m_currentNode)
        {
			// From the main menu, the back button leaves the scene: the AudioObject source is
			// disabled if it is found, and a scene change is requested.
			case NodeType.MainMenu:
                GameObject ao = GameObject.Find("AudioObject");
                if (ao != null)
                    ao.GetComponent<AudioSource>().enabled = false;
				SingletonBehaviour<SceneSwitch>.Instance.ChangeScene(new PreloadSceneData(0, null, false, 0), false);
                SingletonBehaviour<DataPool>.Instance.FromUI = SingletonBehaviour<UI_Manager>.Instance.ConvertSceneType(4);
				break;
            case NodeType.ActorMenu:
                // Each sub-menu hides its panel and stops the skill effect. The actor menu also
                // cancels a preview of a base model when golden armour is on.
                this.m_playerLevelUpView.Hide(true);
				this.StopSkillAnimator();
				if (PopupGiftPakegeManage.Instance.EnableGoldenArmour == 1 && DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] <= 1005)
				{
					this.OnCancelPreviewBtnClick();
				}
                break;
            case NodeType.SkillMenu:
                this.m_skillView.Hide();
                this.StopSkillAnimator();
                break;
            case NodeType.WingsMenu:
                this.m_wingPanel.Hide();
                this.StopSkillAnimator();
                break;
            case NodeType.WeaponMenu:
                this.m_weaponPanel.Hide();
				this.CheckAiGeShiShowShield ();
				this.m_avatarDragging.gameObject.SetActive(true);
                if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] == 0)
                {
                    this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
                }
                break;
            case NodeType.RecommendMenu:
                    // Recommend menu: the gift buttons return under this panel with their movement
                    // off, all their children hidden and their position reset. The camera tweens
                    // then play back toward the main view.
                    m_giftButtons.transform.GetComponent<RandomMoveAnimation>().enabled = false;
                    m_giftButtons.transform.SetParent(this.transform);
                    this.m_recommendView.Hide();
                    this.CheckAiGeShiShowShield();
                this.GoRecommendViewTPs();
                if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] == 0)
                {
                    this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
                }
                if (this.ReturnMainViewEvent != null)
                {
                    this.ReturnMainViewEvent(this, new EventArgs());
                }
                for (int i = 0; i < m_giftButtons.transform.childCount; i++)
                {
                    m_giftButtons.transform.GetChild(i).gameObject.SetActive(false);
                }
                m_giftButtons.transform.localPosition = new Vector3(-783, -477, 0);
                break;
            case NodeType.SelectLevel:
                break;
        }
		// Turns on mask 1, which blocks further back presses until MainMenuRightNodeMoveFinish
		// clears it.
		this.ShowBigMask();
		this.m_startFightBtn.SetActive(true);

    }

	#endregion

	#region 显示翅膀

	/// <summary>
	/// Hides the previous avatar's wings when its wing level is 0, then shows wings on the selected
	/// avatar's models, on both if it has two. Called from the wings menu before
	/// m_preSelectAvatarID changes, and from Start when both IDs are equal.
	/// </summary>
	public void ShowWings()
    {
        if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_preSelectAvatarID - 1] == 0)
        {
            this.m_avatarModes[this.m_preSelectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().HideWings();
            if (this.m_avatarModes[this.m_preSelectAvatarID].transform.childCount > 1)
            {
                this.m_avatarModes[this.m_preSelectAvatarID].transform.GetChild(1).GetComponent<AvatarWings>().HideWings();
            }
        }
        this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
        if (this.m_avatarModes[this.m_selectAvatarID].transform.childCount > 1)
        {
            this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(1).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
        }
	}

	#endregion

	#region 声音方案

	void SetAvatarHeadVoice(int offset)
	{
        // Icon i gets trigger ID offset+i; for example, offset 601 gives 601 to 605 across five
        // icons. The main, wings and weapon menus use offsets 601, 501 and 701.
        for (int i = 0; i < m_avatarIcons.Length; i++)
        {
            m_avatarIcons[i].GetComponent<UI_AudioTrigger>().m_id = offset + i;
        } 
    }

    void SetAvatarHeadVoiceEnable(bool b)
	{
        for (int i = 0; i < m_avatarIcons.Length; i++)
        {
            m_avatarIcons[i].GetComponent<UI_AudioTrigger>().enabled = b;
        } 
    }

    public void SetAvatarHeadVoiceMainMenu()
	{
        SetAvatarHeadVoice(601);
    }

    public void SetAvatarHeadVoiceWingsMenu()
	{
        SetAvatarHeadVoice(501);
    }

    public void SetAvatarHeadVoiceWeaponMenu()
	{
        SetAvatarHeadVoice(701);
    }

    void SetBottomBtnAudioTriggers(int index)
	{
        // The three trigger IDs always move together from the same position.
        m_currentMainMenuBottomBtnAudioID = 601 + index;
        m_currentWingsMenuBottomBtnAudioID = 501 + index;
        m_currentWeaponMenuBottomBtnAudioID = 701 + index;
    }


	/// <summary>
	/// 获取指定角色的指定技能的ID
	/// </summary>
	/// <returns>The skillid of avatar.</returns>
	/// <param name="index">Index.</param>
    public int GetSkillidOfAvatar(int index)
    {
        // Builds the global skill ID from the selected avatar's local skill index, with four
        // skills per avatar: ID 3 and index 2 give 2+8 = 10. PlaySkillAnimator reverses this
        // calculation.
        return index + (m_selectAvatarID - 1) * 4;
    }

    /// <summary>
    /// 随机点击人
    /// </summary>
    public void RandomClickIcon()
    {
        // Picks an owned avatar from the first entry of CommonFunc.ListRandom's result and clicks
        // its icon. The position comes from DataPool.Player.avatarOrder, but OnIconsClick reads it
        // as a position in this panel's avatarOrder, so both lists must hold IDs in the same
        // order.
        List<int> ava = new List<int>();
        List<AvatarData> avatar = DataPool.Player.AvatarList;
        for (int i = 0; i < avatar.Count; i++)
        {
            ava.Add((int)avatar[i].ID);
        }
        int iii = DataPool.Player.avatarOrder.IndexOf(CommonFunc.ListRandom(ava)[0]);
        OnIconsClick(iii);
    }

    /// <summary>
    /// 随机选中锁定角色
    /// </summary>
    void RandomSelectLockAvatar()
    {
        // Range with int arguments returns 0..99. When the roll exceeds EnableSelActor the stored
        // selection is kept, so a locked avatar is picked with a chance of about
        // (EnableSelActor+1)/100.
        int a = UnityEngine.Random.Range(0, 100);
        if (a > PopupGiftPakegeManage.Instance.EnableSelActor)
        {
            this.SelectAvatar(SingletonBehaviour<DataPool>.Instance.selectAvatarID);
            return;
        }
        // Copies the order list and removes every owned ID. i is stepped back after each removal
        // so that the element sliding into that slot is also checked.
        List<int> ava = new List<int>(DataPool.Player.avatarOrder);
        for (int i = 0; i < ava.Count; i++)
        {
            if (DataPool.Player.ContainAvatar(ava[i]))//如果拥有角色，则删除该角色id
            {
                ava.Remove(ava[i]);
                i--;
            }
        }
        // When every avatar is owned, nothing is clicked and the current selection stays.
        if (ava.Count > 0)
        {
            int iii = DataPool.Player.avatarOrder.IndexOf(CommonFunc.ListRandom(ava)[0]);
            this.OnIconsClick(iii);
        }
    }
    //1.4新需求增加人物卡通形象
    /// <summary>
    /// 初始化角色等级形象
    /// </summary>
    void InitAvatarModePrefabIDs()
    {
        // The default model IDs line up with avatarOrder, each being 1000 plus the ID at the same
        // position. Every model child's ResourceUtilityPrefab gets the ID at its position; this
        // runs from Awake, before Start reads the children.
        if (DataPool.Player.mainMenuAvatarModeIDs == null)
        {
            DataPool.Player.mainMenuAvatarModeIDs = new int[] { 1004, 1002, 1003, 1001, 1005 };
        }

        for (int i = 0; i < DataPool.Player.mainMenuAvatarModeIDs.Length; i++)
        {
            this.m_avatarModeParent.GetChild(i).GetComponent<ResourceUtilityPrefab>().m_prefabID = DataPool.Player.mainMenuAvatarModeIDs[i];
        }
    }
    /// <summary>
    /// 创建超级角色形象
    /// </summary>
    public void CreatGoldAvatarMode()
    {
        // Runs at most once per position, since an ID above 1005 returns. Otherwise the stored ID
        // grows by 5, for example from 1002 to 1007, and is written to the prefab component.
        if (DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] > 1005)
        {
            return;
        }
        DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex] += 5;
        // A clone is made only when the base model is the sole child, and its weapon effects
        // become the slots for this avatar.
        if (this.m_avatarModeParent.GetChild(this.currentAvatarIndex).childCount == 1)
        {
            ResourceUtilityPrefab prefab = this.m_avatarModeParent.GetChild(this.currentAvatarIndex).GetComponent<ResourceUtilityPrefab>();
            prefab.m_prefabID = DataPool.Player.mainMenuAvatarModeIDs[this.currentAvatarIndex];
            GameObject ob = prefab.Clone(0);

            AddGoldWeaponEffect(ob);
            ReAddWeaponEffect(this.weaponEffectList_NoSpecialSkin);

        }
        // Destroy takes effect at the end of the frame, so child indexes do not shift until then.
        Destroy(this.m_avatarModeParent.GetChild(this.currentAvatarIndex).GetChild(0).gameObject);
    }

	/// <summary>
	/// Fills the selected avatar's NoSpecialSkin slots from ob's particle systems, inactive ones
	/// included, using the weapon-slot mapping; ID 3 takes systems 0 and 3. Slots that are already
	/// set are kept, so the first preview model's effects remain.
	/// </summary>
	void AddGoldWeaponEffect(GameObject ob)
	{
        //超级形象武器特效指向替换
        if (this.m_selectAvatarID < 3)
        {
            if (this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID - 1] == null)
            {
                this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID - 1] = ob.transform.GetComponentsInChildren<ParticleSystem>(true)[0].gameObject;
            }
        }
        else if (this.m_selectAvatarID == 3)
        {
            if (this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID - 1] == null && this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID] == null)
            {
                this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID - 1] = ob.transform.GetComponentsInChildren<ParticleSystem>(true)[0].gameObject;
                this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID] = ob.transform.GetComponentsInChildren<ParticleSystem>(true)[3].gameObject;
            }
        }
        else
        {
            if (this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID] == null)
            {
                this.weaponEffectList_NoSpecialSkin[this.m_selectAvatarID] = ob.transform.GetComponentsInChildren<ParticleSystem>(true)[0].gameObject;
            }
        }
    }
    //主界面预览超级形象
    public void OnPreviewBtnClick()
    {
        // With only the base model, a model is cloned from the current prefab ID plus 5 and the
        // base is hidden. With two models, the second is shown instead. Either way the selected
        // slots point at the NoSpecialSkin effects, and tempGoldAvatar holds the preview model for
        // the next animation.
        Transform parent = this.m_avatarModeParent.GetChild(this.currentAvatarIndex);
        if (parent.childCount == 1)
        {
            ResourceUtilityPrefab prefab = parent.GetComponent<ResourceUtilityPrefab>();
            this.tempGoldAvatar = prefab.Clone(prefab.m_prefabID + 5);
            parent.GetChild(0).gameObject.SetActive(false);
            AddGoldWeaponEffect(this.tempGoldAvatar);
            ReAddWeaponEffect(this.weaponEffectList_NoSpecialSkin);

        }
        else
        {
            parent.GetChild(0).gameObject.SetActive(false);
            parent.GetChild(1).gameObject.SetActive(true);
            this.tempGoldAvatar = parent.GetChild(1).gameObject;
            ReAddWeaponEffect(this.weaponEffectList_NoSpecialSkin);
        }
        this.m_previewButtons.transform.GetChild(0).gameObject.SetActive(false);
        this.m_previewButtons.transform.GetChild(1).gameObject.SetActive(true);
        // Drops the shield cache so the delayed check finds the shield on the model that is now
        // active.
        if (this.m_selectAvatarID == 3)
        {
            this.m_aigeshiShield = null;
            base.Invoke("CheckAiGeShiShowShield", 0.02f);
        }
        if (SingletonBehaviour<DataPool>.Instance.playerUnit.m_wingsLevel[this.m_selectAvatarID - 1] != 0)//预览超级形象 显示角色现有翅膀
        {
			this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(0).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
			this.m_avatarModes[this.m_selectAvatarID].transform.GetChild(1).GetComponent<AvatarWings>().ShowWings(this.m_selectAvatarID, true);
        }
    }

    /// <summary>
    /// Shows the base model again, and restores the original weapon-effect slots when a second
    /// model exists. It then flips the preview buttons back and clears tempGoldAvatar and, for ID
    /// 3, the shield cache.
    /// </summary>
    public void OnCancelPreviewBtnClick()
    {
        Transform parent = this.m_avatarModeParent.GetChild(this.currentAvatarIndex);
        parent.GetChild(0).gameObject.SetActive(true);
        if (parent.childCount > 1)
        {
            parent.GetChild(1).gameObject.SetActive(false);
            ReAddWeaponEffect(this.weaponEffectList_Temp);
        }

        this.m_previewButtons.transform.GetChild(0).gameObject.SetActive(true);
        this.m_previewButtons.transform.GetChild(1).gameObject.SetActive(false);
        this.tempGoldAvatar = null;
        if (this.m_selectAvatarID == 3)
        {
            this.m_aigeshiShield = null;
        }
    }

	#endregion

    /// <summary>
    /// 初始化推荐界面要摄像机和背景
    /// </summary>
    void InitGoRecommendViewTPs()
    {
        // Both scene objects must exist by these names when Start runs, because GetComponent is
        // called on whatever Find returns.
        this.m_goRecommendViewTPs.Add(GameObject.Find("Main Camera").GetComponent<TweenPosition>());
        this.m_goRecommendViewTPs.Add(GameObject.Find("Main Camera Background").GetComponent<TweenPosition>());
    }
    /// <summary>
    /// 推荐界面出现前摄像机临时重置
    /// </summary>
    void ResetGoRecommendViewTPs()
    {
        for (int i = 0; i < this.m_goRecommendViewTPs.Count;i++ )
        {
            this.m_goRecommendViewTPs[i].ResetToBeginning();
        }
    }
    /// <summary>
    /// 主界面和推荐界面切换交换摄像机位置
    /// </summary>
    void GoRecommendViewTPs()
    {
        // Pins each tween's y to its current y so only x and z move, then restarts it from its
        // start point. A finish handler that swaps from and to is added only to tweens that have
        // no handlers and are not named EquipButton, so each such tween alternates between going
        // to the recommend view and coming back.
        for (int i = 0; i < this.m_goRecommendViewTPs.Count; i++)
        {
            TweenPosition tp = this.m_goRecommendViewTPs[i];
            tp.from.y = tp.transform.localPosition.y;
            tp.to.y = tp.transform.localPosition.y;
            tp.ResetToBeginning();
            tp.enabled = true;
            if (tp.onFinished.Count == 0 && tp.gameObject.name != "EquipButton")
            {
                tp.AddOnFinished(delegate { this.ExchangeRecommendViewTPs(tp); });
            }
        }
    }
    /// <summary>
    /// 交换位置
    /// </summary>
    /// <param name="tp"></param>
    void ExchangeRecommendViewTPs(TweenPosition tp)
    {
        // Swapping the endpoints and disabling the tween leaves it ready to play the opposite way
        // next time.
        Vector3 temp = tp.from;
        tp.from = tp.to;
        tp.to = temp;
        tp.enabled = false;
    }

	#region pop

	public void ShowBigMask1(bool b)
	{
		this.m_bigMask1.SetActive(b);
	}

	public void ShowBigMask2(bool b)
	{
		this.m_bigMask2.SetActive(b);
	}

	/// <summary>
	/// 注意主菜单buy，2,3界面卸载创建时会导致大蒙版无
	/// </summary>
    public void ShowBigMask()
    {
        ShowBigMask1(true);
    }

    #endregion

    /// <summary>
    /// 初始化角色
    /// </summary>
    void InitAvatarLegEff()
    {
        // Width is cast to float before dividing, so the ratio keeps its fraction. Each band
        // covers ±0.01 around 16:9, 16:10 and 4:3. 16:9 keeps the tween set in the inspector,
        // while the other two move the back effect's tween lower. For example, 1024x768 gives
        // 1.3333, which yields from (0,-71,0) to (-29,-71,0); any other ratio leaves the tween
        // unchanged.
        float aspect = (float)Screen.width / Screen.height;
        //4:3  1.3233333730697632
        //16:9 1.7777777910232544
        //16:10(1.6)有些是1.5999999046325684
        if (aspect <= 1.7877777910232544 && aspect >= 1.7677777910232544)
        {
        }
        else if (aspect <= 1.610000023841858 && aspect >= 1.590000023841858)
        {
            m_avatarModeBackEffect.GetComponent<TweenPosition>().from = new Vector3(0, -21 , 0);
            m_avatarModeBackEffect.GetComponent<TweenPosition>().to = new Vector3(-29, -21, 0);
        }
        else if (aspect <= 1.3433333730697632 && aspect >= 1.3233333730697632)
        {
            m_avatarModeBackEffect.GetComponent<TweenPosition>().from = new Vector3(0,-71, 0);
            m_avatarModeBackEffect.GetComponent<TweenPosition>().to = new Vector3(-29, -71, 0);
        }
    }
}
