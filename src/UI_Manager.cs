/*
 * Keeps one UI panel per PanelType, created on first request from the inspector prefab fields,
 * cached in m_dicCurPanel and parented under either the top UIRoot or the base UIRoot. GetPanel
 * goes through CreatePanel only when the cached entry is missing or null. ChangePanel hides the
 * current panel, records it as the single previous panel, then shows the requested one, and
 * TryBackPreviousPanel uses that record to go back. The current and previous panel types are
 * shared state and are reset to None after each scene load. The remaining methods are NGUI
 * helpers: tween-driven panel fades, a self-destroying mask, a floating wealth icon, and a gift
 * popup routed through ChangePanel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Event_Util_Namespace;
using VeldaRel.ArmourWarrior;

public class UI_Manager : SingletonBehaviour<UI_Manager>
{
    //特效比较丰富的弹框注意点
    //此动画由一个按钮开启,一个按钮/ESC关闭,在PanelGroup进行相应的功能调用
    //如GetAchievetmentPrize()
    //AchievementPanel家族成员要在UI_Manager对应添加相应的对象和方法，并在UIType添加相应类型枚举。 参考AchievementPanel

    /// <summary>
    /// 界面类型
    /// </summary>
    public enum PanelType
    {
        /// <summary>
        /// None means no panel. ChangePanel ignores it, and it is the reset value for the current
        /// and previous panel types.
        /// </summary>
        None,
        Background,
        ChoiceAvatarPanel,
        AvatarAttributePanel,
        LevelChoicePanel,
        BattlePanel,
        CheapBuyPopupPanel,
        CheapBuyPanel,
        EquipmentPanel,
        FirstPayPopupPanel,
        FirstPayPanel,
        BottomMenuPanel,
        BottomWealthPanel,
        DeadDialogPanel,
        SecretStorePanel,
        EverydayMissionPanel,
        CombatPowerShortagePanel,
        SoloLevelPanel,
        LoadingPanel,
        StorePanel,
        BattleSoloPanel,
        DramsSystemPanel,
        QianDaoPanel,
        EndlessLevelRank,
        EndlessLevelPanel,
        BattleStatisticsPanel,
        AchievementPanel,
        EquipmentUpgradePanel,
        BackpackPanel,
        HelpPanel,
        ActivitiesPanel,
        PlayerPropPanel,
        InputPlayerNamePanel,
        ArenaPanel,
        SkillPanel,
        HaoHuaLiBaoPanel,
        TeHuiLiBaoPanel,
        WangZheLiBaoPanel,
        VIPPanel,
        TryBuyPanel,
        WingsPanel,
        DrawCardPanel,
        AvatarBattleChoicePanel,
        MonthCardPanel,
        QQPanel,
        NewStorePanel,
        WeaponGiftPanel,
        DefendGiftPanel,
        ALuoYiGiftPanel,
        WingsGiftPanel,
		LevelDetailPanel,
		LevelSuccessPanel,
		LevelFailPanel,
		QuataNexStorePanel,
    }

    private Camera m_camera;
    private UIRoot m_uiRoot;
    /// <summary>
    /// Public, but reassigned by the UIRoot getter, the BaseUIRoot getter and ChangePanel, so it
    /// holds the first child Camera of whichever root was created last.
    /// </summary>
    public Camera m_uiCamera;
    private UIRoot m_baseUIRoot;
    /// <summary>
    /// Created on demand by TopPanel; floating wealth icons are parented to it.
    /// </summary>
    private UIPanel m_TopPanel;
    /// <summary>
    /// Holds only one earlier panel, not a stack. It is set in ChangePanel and read by
    /// TryBackPreviousPanel through GetStackTopPanelType.
    /// </summary>
    private PanelType m_historyPanelType;
    private PanelType m_curPanelType;

    //界面
    public static UIRoot UIRoot
    {
        get
        {
            // Instantiated on first access from m_UIRootPrefab; TopPanel and the panels listed as
            // top panels in CreatePanel live under this root.
            if (null == Instance.m_uiRoot)
            {
                Instance.m_uiRoot = (Instantiate(Instance.m_UIRootPrefab) as GameObject).GetComponent<UIRoot>();
                Instance.m_uiCamera = Instance.m_uiRoot.transform.GetComponentInChildren<Camera>();
            }
            return Instance.m_uiRoot;
        }
    }
   
    /// <summary>
    /// 获取基本的UIRoot对象（界面的根节点）
    /// </summary>
    public static UIRoot BaseUIRoot
    {
        get
        {
            // Instantiated on first access from m_BaseUIRootPrefab. It holds panels not listed as
            // top panels, and it is also used by the mask, VisibleRect and the wealth fly point.
            if (null == Instance.m_baseUIRoot)
            {
                Instance.m_baseUIRoot = (Instantiate(Instance.m_BaseUIRootPrefab) as GameObject).GetComponent<UIRoot>();
                Instance.m_uiCamera = Instance.m_baseUIRoot.transform.GetComponentInChildren<Camera>();
            }
            return Instance.m_baseUIRoot;
        }
    }

    /// <summary>
    /// 顶层的Panel
    /// </summary>
    public static UIPanel TopPanel
    {
        get
        {
            if (null == Instance.m_TopPanel)
            {
                // Built in code rather than from a prefab and placed under UIRoot. It is put on
                // GlobalDefine.uiLayer and given depth 100 so NGUI draws it over panels with a
                // lower depth.
                Instance.m_TopPanel = new GameObject("TopPanel").AddComponent<UIPanel>();
                AddToTopRoot(Instance.m_TopPanel.transform);
                Instance.m_TopPanel.gameObject.layer = GlobalDefine.uiLayer;
                Instance.m_TopPanel.depth = 100;
            }
            return Instance.m_TopPanel;
        }
    }




    /// <summary>
    /// 根据分辨率获取UI可视范围
    /// </summary>
    public static Rect VisibleRect
    {
        get
        {
            // This is the design-resolution height scaled to the screen width. For example,
            // manualWidth 960, manualHeight 640 and a 1440-pixel-wide screen give 640*1440/960 =
            // 960, so the rect is (0, 480, 1440, 960) with its y at half that height.
            float contentH = (float)BaseUIRoot.manualHeight * (float)Screen.width / BaseUIRoot.manualWidth;
            return new Rect(0, contentH * 0.5f, Screen.width, contentH);
        }
    }
    /// <summary>
    /// UI下的对象全部动态创建在BaseUIRoot下
    /// 不允许多摄像机渲染3DObject
    /// 也就是一个摄像机正在看3DObject，通过将3DObject添加到UI下，消除显示
    /// UI是由另一个摄像机渲染的。
    /// </summary>
    public static void AddToBaseRoot(Transform transF)
    {
        // SetParent keeps the world transform by default, so local position and scale are reset
        // afterwards. This places the object at the root origin at scale 1 instead of keeping
        // compensating values.
        transF.SetParent(BaseUIRoot.transform);
        transF.localPosition = Vector3.zero;
        transF.localScale = Vector3.one;
    }

    /// <summary>
    /// 加载到TopRoot的自动是最前面的
    /// </summary>
    /// <param name="transF"></param>
    public static void AddToTopRoot(Transform transF)
    {
        // Children added here go under the root created from m_UIRootPrefab, the same root
        // TopPanel uses.
        transF.SetParent(UIRoot.transform);
        transF.localPosition = Vector3.zero;
        transF.localScale = Vector3.one;
    }
    /// <summary>
    /// 添加销毁管理脚本的移动
    /// </summary>
    /// <param name="transF"></param>
	public static void AddTo(Transform child, Transform target)
	{
		// Same reparent-and-reset as AddToBaseRoot, but onto any given parent.
		child.SetParent (target);
		child.localPosition = Vector3.zero;
		child.localScale = Vector3.one;
	}

    /// <summary>
    /// 检查界面是否开启
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    public static bool IsPanelActive(PanelType pt)
    {
        // Returns false when the singleton is missing, the type was never requested, or the cached
        // panel is null or destroyed, since Unity's == treats destroyed objects as null. Otherwise
        // it reports activeSelf, not whether the parents are active.
        if (Instance == null)
        {
            return false;
        }

        if (!Instance.m_dicCurPanel.ContainsKey(pt))
        {
            return false;
        }

        if (null == Instance.m_dicCurPanel[pt])
        {
            return false;
        }

        return Instance.m_dicCurPanel[pt].gameObject.activeSelf;
    }

    //获取界面逻辑脚本
    public static T GetPanel<T>(PanelType pt) where T : UI_BasePanel
    {
        // A null placeholder is stored first so the next check can create the panel, and a
        // destroyed panel also reads as null and is recreated. If CreatePanel returns null, the
        // entry stays null and the call returns null. The as-cast also gives null when T does not
        // match the panel's component.
        if (!Instance.m_dicCurPanel.ContainsKey(pt))
        {
            Instance.m_dicCurPanel.Add(pt, null);
        }
        if (Instance.m_dicCurPanel[pt] == null)
        {
            Instance.m_dicCurPanel[pt] = Instance.CreatePanel(pt);
        }
        return Instance.m_dicCurPanel[pt] as T;
    }

    /// <summary>
    /// 创建界面
    /// </summary>
    /// <param name="pt"></param>
    UI_BasePanel CreatePanel(PanelType pt)
    {
        GameObject panel = null;
        // Maps each type to its prefab field. Types with no case here, such as None,
        // SecretStorePanel or VIPPanel, and unassigned prefab fields leave panel null, so nothing
        // is created. A new panel type needs an enum value, a prefab field and a case here.
        switch (pt)
        {
            case PanelType.AvatarAttributePanel:
                panel = m_avatarAttributePanelPrefab;
                break;
            case PanelType.BattlePanel:
                panel = m_battlePanelPrefab;
                break;
            case PanelType.ChoiceAvatarPanel:
                panel = m_choiceAvatarPanelPrefab;
                break;
            case PanelType.LevelChoicePanel:
                panel = m_levelChoicePanelPrefab;
                break;
            case PanelType.CheapBuyPanel:
                panel = m_cheapBuyPanelPrefab;
                break;
            case PanelType.Background:
                panel = m_backgroundPanelPrefab;
                break;
            case PanelType.EquipmentPanel:
                panel = m_equipmentPanelPrefab;
                break;
            case PanelType.FirstPayPopupPanel:
                panel = m_firstPayPopupPrefab;
                break;
            case PanelType.FirstPayPanel:
                panel = m_firstPayPanelPrefab;
                break;
            case PanelType.BottomMenuPanel:
                panel = m_bottomMenuPanelPerfab;
                break;
            case PanelType.BottomWealthPanel:
                panel = m_bottomWealthPanelPrefab;
                break;
            case PanelType.DeadDialogPanel:
                panel = m_deadDialogPanelPrefab;
                break;
            case PanelType.EverydayMissionPanel:
                panel = m_everydayMissionPanelPrefab;
                break;
            case PanelType.CombatPowerShortagePanel:
                panel = m_combatPowerShortagePanelPrefab;
                break;
            case PanelType.SoloLevelPanel:
                panel = m_soloLevelPanelPrefab;
                break;
            case PanelType.LoadingPanel:
                panel = m_LoadingPanelPrefab;
                break;
            case PanelType.StorePanel:
                panel = m_storePanelPrefab;
                break;
            case PanelType.BattleSoloPanel:
                panel = m_battleSoloPanelPrefab;
                break;
            case PanelType.DramsSystemPanel:
                panel = m_dramsSystemPanel;
                break;
            case PanelType.QianDaoPanel:
                panel = m_qianDaoPanelPrefab;
                break;
            case PanelType.EndlessLevelRank:
                panel = m_EndlessLevelRankPanelPrefab;
                break;
            case PanelType.EndlessLevelPanel:
                panel = m_EndlessLevelPanelPrefab;
                break;
            case PanelType.BattleStatisticsPanel:
                panel = m_BattleStatisticsPanelPrefab;
                break;
            case PanelType.AchievementPanel:
                panel = m_AchievementPanelPrefab;
                break;
            case PanelType.BackpackPanel:
                panel = m_backpackPanePrefab;
                break;
            case PanelType.HelpPanel:
                panel = m_helpPanelPrefab;
                break;
            case PanelType.ActivitiesPanel:
                panel = m_activitiesPanelPrefab;
                break;
            case PanelType.PlayerPropPanel:
                panel = m_playerPropPanelPrefab;
                break;
            case PanelType.InputPlayerNamePanel:
                panel = m_inputPlayerNamePanelPrefab;
                break;
            case PanelType.ArenaPanel:
                panel = m_ArenaPanelPrefab;
                break;
            case PanelType.SkillPanel:
                panel = m_skillPanelPrefab;
                break;
            case PanelType.HaoHuaLiBaoPanel:
                panel = m_haoHuaLiBaoPanePrefab;
                break;
            case PanelType.TryBuyPanel:
                panel = m_tryBuyPanelPrefab;
                break;
            case PanelType.WingsPanel:
                panel = m_wingsPanelPrefab;
                break;
            case PanelType.DrawCardPanel:
                panel = m_DrawCardPanelPrefab;
                break;
            case PanelType.AvatarBattleChoicePanel:
                panel = m_AvatarBattleChoicePanelPrefab;
                break;
            case PanelType.MonthCardPanel:
                panel = m_monthCardPanelPrefab;
                break;
            case PanelType.QQPanel:
                panel = m_qqPanelPrefab;
                break;
            case PanelType.NewStorePanel:
                panel = m_NewStorePanelPrefab;
                break;
            case PanelType.WeaponGiftPanel:
                panel = m_weaponGiftPanelPrefab;
                break;
            case PanelType.DefendGiftPanel:
                panel = m_defendGiftPanelPrefab;
                break;
            case PanelType.ALuoYiGiftPanel:
                panel = m_ALuoYiGiftPanelPrefab;
                break;
            case PanelType.WingsGiftPanel:
                panel = m_wingsGiftPanelPrefab;
                break;
            case PanelType.QuataNexStorePanel:
                panel = m_quataNexStorePanelPrefab;
                break;
			case PanelType.LevelDetailPanel:
				panel = m_levelDetailPanelPrefab;
				break;
			case PanelType.LevelSuccessPanel:
				panel = m_levelSuccessPanelPrefab;
				break;
			case PanelType.LevelFailPanel:
				panel = m_levelFailPanelPrefab;
				break;
        }
        if (panel != null)
        {
            // The prefab needs a UI_BasePanel component on its root, because that component's
            // transform is used for parenting straight away.
            UI_BasePanel go = (Instantiate(panel) as GameObject).GetComponent<UI_BasePanel>();
            // Types listed here go under UIRoot and every other type goes under BaseUIRoot.
            // HaoHuaLiBaoPanel, used by PopupGiftPakege, is not listed, so it goes under
            // BaseUIRoot.
            switch (pt)
            {
                //顶层界面
                case PanelType.HelpPanel:
                case PanelType.ActivitiesPanel:
                case PanelType.TeHuiLiBaoPanel:
                case PanelType.WangZheLiBaoPanel:
                case PanelType.VIPPanel:
                case PanelType.TryBuyPanel:
                case PanelType.MonthCardPanel:
                case PanelType.QQPanel:
                case PanelType.WeaponGiftPanel:
                case PanelType.DefendGiftPanel:
                case PanelType.ALuoYiGiftPanel:
                case PanelType.WingsGiftPanel:
                case PanelType.QuataNexStorePanel:
                case PanelType.CheapBuyPopupPanel:
                case PanelType.CheapBuyPanel:
                case PanelType.FirstPayPopupPanel:
                case PanelType.FirstPayPanel:
                case PanelType.BottomMenuPanel:
                case PanelType.EverydayMissionPanel:
                case PanelType.StorePanel:
                case PanelType.QianDaoPanel:
                case PanelType.EndlessLevelRank://顶层膜是再顶层Panel下,这里属于底部菜单弹出界面
                    AddToTopRoot(go.transform);
                    break;
                default:
                    AddToBaseRoot(go.transform);
                    break;
            }
            return go;
        }
        return null;
    }

    /// <summary>
    /// 栈顶界面
    /// </summary>
    public static PanelType GetStackTopPanelType
    {
        get
        {
            // Despite the name, this is the single previous panel kept by ChangePanel, or None
            // when there is none.
            return Instance.m_historyPanelType;
        }
    }

    /// <summary>
    ///  当前界面
    /// </summary>
    public static PanelType CurPanelType
    {
        get
        {
            return Instance.m_curPanelType;
        }
        set
        {
            // Setting this bypasses ChangePanel: no panel is hidden or shown, and the previous
            // panel is left unchanged.
            Instance.m_curPanelType = value;
        }
    }

    //场景销毁的时候界面管理销毁
    //加载完scene的时候调用，一般是场景跳转了界面管理初始化。
    void OnLevelWasLoaded()
    {
        // Only the two panel types are reset, and m_dicCurPanel keeps its entries. Any entry whose
        // object was destroyed reads as null, so GetPanel recreates it.
        m_curPanelType = PanelType.None;
        m_historyPanelType = PanelType.None;
    }

    /// <summary>
    /// 弹出礼包
    /// </summary>
    /// <param name="from"></param>
    /// <param name="destination"></param>
    /// <returns></returns>
    public static bool PopupGiftPakege(int from, int destination, PanelType nextPageType)
	{
		// A result of -1 means there is no gift package for this from/destination pair; in that
		// case nothing changes and false is returned.
		int popupGiftPakegeId = SingletonEx<PopupGiftPakegeManage>.Instance.GetPopupGiftPakegeId(from, destination);
		if(popupGiftPakegeId != -1)
		{
			SingletonEx<PopupGiftPakegeManage>.Instance.FromUI = (NodeType)from;
			SingletonEx<PopupGiftPakegeManage>.Instance.DestinationUI = (NodeType)destination;

			// The gift panel is fetched first so its view knows where to go next, then shown
			// through ChangePanel, which hides the current panel and records it as previous. Show
			// with the package id runs last, after ChangePanel's argument-free Show, and it still
			// runs if the gift panel was already current.
			VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel gp = UI_Manager.GetPanel<VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel>(PanelType.HaoHuaLiBaoPanel);
			gp.View.TargetPanel = nextPageType;
			UI_Manager.ChangePanel(PanelType.HaoHuaLiBaoPanel);
			UI_Manager.GetPanel<VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel>(PanelType.HaoHuaLiBaoPanel).Show(popupGiftPakegeId);
		}

		return popupGiftPakegeId != -1;
    }

    /// <summary>
    /// 根据地图Id转换场景类型
    /// 可以知道从哪个场景进入
    /// </summary>
    /// <param name="isoId"></param>
    /// <returns></returns>
    public NodeType ConvertSceneType(int isoId)
    {
		// Only map id 0 (LoginMenu) and id 4 (MainMenu) are mapped; any other id gives
		// NodeType.None.
		NodeType nt = NodeType.None;
		if(isoId == 0)
			nt = NodeType.LoginMenu;
		else if(isoId == 4)
			nt = NodeType.MainMenu;
		
		return nt;
	}


    public static void ChangePanel(PanelType panelType, bool intoTown = false)
    {
        // Requesting the panel that is already current does nothing, so that panel is not shown
        // again.
        if (panelType == PanelType.None || Instance.m_curPanelType == panelType)
            return;

        //隐藏之前的界面
        if (panelType != PanelType.QuataNexStorePanel && Instance.m_curPanelType != PanelType.None && null != Instance.m_dicCurPanel[Instance.m_curPanelType])
        {
            // Skipped when opening QuataNexStorePanel, so the previous panel stays visible
            // alongside it.
            GetPanel<UI_BasePanel>(Instance.m_curPanelType).Hide();
        }

        // For example, with A current, switching to B makes A the previous panel.
        // TryBackPreviousPanel then switches to A and stores B, so repeated back calls alternate
        // between the two. If current and previous are equal, previous becomes 0, which is None.
        Instance.m_historyPanelType = (Instance.m_curPanelType == Instance.m_historyPanelType ? 0 : Instance.m_curPanelType);
        Instance.m_curPanelType = panelType;
        
        // Ensures the top root exists, as the UIRoot getter would, before any panel is created or
        // shown.
        if (null == Instance.m_uiRoot)
        {
            Instance.m_uiRoot = (Instantiate(Instance.m_UIRootPrefab) as GameObject).GetComponent<UIRoot>();
            Instance.m_uiCamera = Instance.m_uiRoot.transform.GetComponentInChildren<Camera>();
        }
        //显示当前界面
        GetPanel<UI_BasePanel>(Instance.m_curPanelType).Show();
    }


    /// <summary>
    /// 尝试返回之前界面如果为空,返回指定界面
    /// </summary>
    /// <param name="defaultPanelType"></param>
    public static void TryBackPreviousPanel(PanelType defaultPanelType)
    {
        PanelType panelType;
        // Falls back to the given type only when no previous panel is recorded. ChangePanel still
        // ignores the result if it is the current panel.
        if (GetStackTopPanelType == PanelType.None)
        {
            panelType = defaultPanelType;
        }
        else
        {
            panelType = GetStackTopPanelType;
        }
        ChangePanel(panelType);
    }

    #region 展示角色
    /// <summary>
    /// 获取捕将展示的UI模型
    /// </summary>
    public GameObject GetAvatarShowModel(int cardId)
    {
        // Linear search that returns the first entry whose m_id equals cardId. It logs an error
        // and returns null when none matches.
        for (int i = 0; i < m_avatarModels.Length; i++)
        {
            if (cardId == m_avatarModels[i].m_id)
            {
                return m_avatarModels[i].m_model;
            }
        }
        DebugConsole.LogError("没有找到对应捕将展示模型");
        return null;
    }

    #endregion

    #region 面板遮罩

    /// <summary>
    /// 创建面板遮罩
    /// </summary>
    public static void CreatePanelMask()
    {
        // Does nothing when no mask prefab is assigned.
        if (null == Instance.m_TweenAlphaPrefab)
        {
            return;
        }
        TweenAlpha ta = (Instantiate(Instance.m_TweenAlphaPrefab) as GameObject).GetComponent<TweenAlpha>();
        // Parented under BaseUIRoot without resetting its local transform, unlike AddToBaseRoot.
        // The instance destroys itself when its alpha tween reports finished.
        ta.transform.SetParent(BaseUIRoot.transform);
        EventDelegate.Add(ta.onFinished, () => 
        {
            Destroy(ta.gameObject);
        });
    }

    public static void GraySprite(UI_GrayElement obj, bool isGray)
    {
    }
    #endregion

    #region 货币飞行在更替图标
    public static void CreateFloatingWealthIcon(string iconName, float delay, Vector3 posFrom, Vector3 posTo)
    {
        // The prefab must carry UI_TweenGroup and UISprite on its root, with a TweenPosition as
        // tweener 0. The delay is applied to every tween in the group.
        UI_TweenGroup tg = (Instantiate(Instance.m_floatingWealthPrefab) as GameObject).GetComponent<UI_TweenGroup>();
        tg.SetAllDelay(delay);

        UISprite s = tg.GetComponent<UISprite>();
        s.spriteName = iconName;
        s.MakePixelPerfect();

        // Parented under TopPanel, so posFrom and posTo are local positions in TopPanel space. The
        // icon is destroyed once the move finishes.
        AddTo(tg.transform, TopPanel.transform);

        TweenPosition tp = tg.GetTweener(0) as TweenPosition;

        tp.transform.localPosition = posFrom;
        tp.from = posFrom;
        tp.to = posTo;

        EventDelegate.Add(tp.onFinished, () => Destroy(tp.gameObject));

        tp.PlayForward();
    }
    #endregion

    #region 界面动画

    /// <summary>
    /// 标准界面
    /// 渐变(透明度，位移)
    /// </summary>
    /// <param name="go">target Panel</param>
    /// <param name="fadeIn">打开</param>
    /// <param name="callback">callback</param>
    public static void StandardFade(GameObject go, bool fadeIn, EventDelegate.Callback callback=null)
    {
        // The completion callback goes only on the position tween, which ends together with the
        // alpha tween. Fade-in takes 0.05 s delay + 0.45 s = 0.5 s against 0.5 s, and fade-out
        // takes 0.25 s for each. Fade-in slides from 50 units above to the origin, and fade-out
        // slides to 50 units below.
        if (fadeIn)
        {
            CreatePanelAlphaFade(go, 0, 1, 0.45f, 0.05f, Instance.m_panelIn_0, null);
            CreatePanelPositionFade(go, new Vector3(0, 50, 0), Vector3.zero, 0.5f, 0, Instance.m_panelIn_0, callback);
        }
        else
        {
            CreatePanelAlphaFade(go, 1, 0, 0.25f, 0, Instance.m_panelOut_0, null);
            CreatePanelPositionFade(go, Vector3.zero, new Vector3(0, -50, 0), 0.25f, 0, Instance.m_panelOut_0, callback);
        }
    }

    /// <summary>
    /// 界面透明度渐变
    /// </summary>
    /// <param name="go"></param>
    /// <param name="fade"></param>
    /// <param name="delay"></param>
    /// <param name="callback"></param>
    public static void CreatePanelAlphaFade(GameObject go, float from, float to, float duration, float deley, AnimationCurve curve, EventDelegate.Callback callback = null)
    {
        TweenAlpha t = go.GetComponent<TweenAlpha>();
        if (null == t)
        {
            t = go.AddComponent<TweenAlpha>();
        }
        // An existing tweener is reused, so its onFinished list is cleared first to drop callbacks
        // from earlier calls. ResetToBeginning then restarts the tween from its from value even if
        // it was mid-play.
        t.onFinished.Clear();
        if (null != callback)
            EventDelegate.Add(t.onFinished, callback);
        t.animationCurve = curve;
        t.from = from;
        t.to = to;
        t.duration = duration;
        t.delay = deley;
        t.ResetToBeginning();
        t.PlayForward();
    }

    /// <summary>
    /// 界面表面缩放
    /// </summary>
    /// <param name="go"></param>
    public static void CreatePanelScaleFade(GameObject go, Vector3 from, Vector3 to, float duration, float deley, AnimationCurve curve, EventDelegate.Callback callback = null)
    {
        TweenScale t = go.GetComponent<TweenScale>();
        if (null == t)
        {
            t = go.AddComponent<TweenScale>();
        }
        // Same reuse, clear and restart sequence as CreatePanelAlphaFade, applied to local scale.
        t.onFinished.Clear();
        if (null != callback)
            EventDelegate.Add(t.onFinished, callback);
        t.animationCurve = curve;
        t.from = from;
        t.to = to;
        t.duration = duration;
        t.delay = deley;
        t.ResetToBeginning();
        t.PlayForward();
    }

    /// <summary>
    /// 界面部位移
    /// </summary>
    /// <param name="go"></param>
    public static void CreatePanelPositionFade(GameObject go, Vector3 from, Vector3 to, float duration, float deley, AnimationCurve curve, EventDelegate.Callback callback = null)
    {
        TweenPosition t = go.GetComponent<TweenPosition>();
        if (null == t)
        {
            t = go.AddComponent<TweenPosition>();
        }
        // Same reuse, clear and restart sequence as CreatePanelAlphaFade, applied to local
        // position.
        t.onFinished.Clear();
        if (null != callback)
            EventDelegate.Add(t.onFinished, callback);
        t.animationCurve = curve;
        t.from = from;
        t.to = to;
        t.duration = duration;
        t.delay = deley;
        t.ResetToBeginning();
        t.PlayForward();
    }

	#endregion

//---------------------------------
    //按钮入口+货币图标更替+界面的标准动画效果。
//---------------------------------
    [System.Serializable]
    public class AvatarModel
    {
        /// <summary>
        /// Compared with cardId in GetAvatarShowModel; if ids repeat, the first entry wins.
        /// </summary>
        public int m_id;
        public GameObject m_model;
    }

	/// <summary>
	/// 获取财富图标飞行的位置
	/// </summary>
	public static Vector3 GetWealthFlyWorldPoint(WealthData.Type t)
    {
		// Creates BaseUIRoot if needed and returns the world position of its child named
		// WealthFlyOverPoint.
		var t1 = BaseUIRoot;
		return t1.transform.FindChild ("WealthFlyOverPoint").position;
    }
    #region PanelPrefab
    [HeaderAttribute("BaseRootPrefab")]
    public GameObject m_BaseUIRootPrefab;
    public GameObject m_UIRootPrefab;

    /// <summary>
    /// Each field is mapped to one PanelType in CreatePanel and is optional. An unassigned field
    /// makes GetPanel return null for that type.
    /// </summary>
    [HeaderAttribute("PanelPrefabs")]
    public GameObject m_backgroundPanelPrefab;
    public GameObject m_battlePanelPrefab;
    public GameObject m_choiceAvatarPanelPrefab;
    public GameObject m_avatarAttributePanelPrefab;
    public GameObject m_levelChoicePanelPrefab;
    public GameObject m_cheapBuyPanelPrefab;
    public GameObject m_equipmentPanelPrefab;
    public GameObject m_firstPayPopupPrefab;
    public GameObject m_firstPayPanelPrefab;
    public GameObject m_bottomMenuPanelPerfab;
    public GameObject m_bottomWealthPanelPrefab;
    public GameObject m_deadDialogPanelPrefab;
    public GameObject m_everydayMissionPanelPrefab;
    public GameObject m_combatPowerShortagePanelPrefab;
    public GameObject m_soloLevelPanelPrefab;
    public GameObject m_LoadingPanelPrefab;
    public GameObject m_storePanelPrefab;
    public GameObject m_battleSoloPanelPrefab;
    public GameObject m_dramsSystemPanel;
    public GameObject m_qianDaoPanelPrefab;
    public GameObject m_EndlessLevelRankPanelPrefab;
    public GameObject m_EndlessLevelPanelPrefab;
    public GameObject m_BattleStatisticsPanelPrefab;
    public GameObject m_AchievementPanelPrefab;
    public GameObject m_backpackPanePrefab;
    public GameObject m_helpPanelPrefab;
    public GameObject m_activitiesPanelPrefab;
    public GameObject m_playerPropPanelPrefab;
    public GameObject m_inputPlayerNamePanelPrefab;
    public GameObject m_ArenaPanelPrefab;
    public GameObject m_skillPanelPrefab;
    public GameObject m_haoHuaLiBaoPanePrefab;
    public GameObject m_tryBuyPanelPrefab;
    public GameObject m_wingsPanelPrefab;
    public GameObject m_DrawCardPanelPrefab;
    public GameObject m_AvatarBattleChoicePanelPrefab;
    public GameObject m_monthCardPanelPrefab;
    public GameObject m_qqPanelPrefab;
    public GameObject m_NewStorePanelPrefab;
    public GameObject m_weaponGiftPanelPrefab;
    public GameObject m_defendGiftPanelPrefab;
    public GameObject m_ALuoYiGiftPanelPrefab;
    public GameObject m_wingsGiftPanelPrefab;
	public GameObject m_levelDetailPanelPrefab;
	public GameObject m_levelSuccessPanelPrefab;
	public GameObject m_levelFailPanelPrefab;
    public GameObject m_quataNexStorePanelPrefab;
    #endregion

    #region Other Prefab
    [HeaderAttribute("Other Prefabs")]
	public GameObject m_TweenAlphaPrefab;
	public GameObject m_floatingWealthPrefab;
	public GameObject m_WealthFlyOverPointInUIPrefab;
	public GameObject m_WealthFlyOverEffectPrefab;
	public GameObject m_BloodEffectPrefab;
	public GameObject m_FloatDamagePrefab;
	public GameObject m_FloatDamageNewPrafab;
	public GameObject m_abnormalFixtureScreenPrefab;
	public GameObject m_BackgroundBlackPrefab;
	public GameObject m_extraPrefab_0;
	public GameObject m_extraPrefab_1;
	public GameObject m_extraPrefab_2;
	public GameObject m_extraPrefab_3;
	public GameObject m_extraPrefab_4;

	[HeaderAttribute("Popup Prefabs")]
	public GameObject popMessage_UIPreAsset;
	public GameObject popDialogComplex_UIPreAsset;
	public GameObject HintPrefab;
	public GameObject HintTimerPrefab;
	public GameObject PointOutPrefab;
	public GameObject m_BuyAvatarTip;
	public GameObject m_ADimeGiftPanlePerfab;
	public GameObject m_achievementHintSource;
	public GameObject m_congratulationToGetSource;
	public GameObject levelUpPrefab;
	public GameObject guide_hand;
	#endregion

	#region Curve
	[HeaderAttribute("Preset Curves")]
	public AnimationCurve m_panelOut_0;
	public AnimationCurve m_panelIn_0;
	#endregion

	[HeaderAttribute("AvatarShowModels")]
	public AvatarModel[] m_avatarModels;

	/// <summary>
	/// One cached panel per type. A null value means the panel has not been created yet, its
	/// creation failed, or it was destroyed.
	/// </summary>
	private Dictionary<PanelType, UI_BasePanel> m_dicCurPanel = new Dictionary<PanelType, UI_BasePanel>();
}
