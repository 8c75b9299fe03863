/*
 * Drives the welcome and login screen. Awake reads the channel and sound settings from the Android
 * activity, decides which popups show, wires every button and leaves the start button visible;
 * Start schedules ShowUI after 1.2 s and appends the user ID to its label. Pressing start
 * initialises resources, and 0.4 s later EnterGameDone updates the player and switches scene.
 * Shared state lives in DataPool.Instance, sound flags are mirrored into AudioManager, and every
 * Java call goes through the UnityPlayer class's currentActivity.
 */
using UnityEngine;

using VeldaRel.ArmourWarrior;
using VeldaRel.ArmourWarrior.UI;

public class UI_Welcome : SingletonBehaviour<UI_Welcome>
{
    public UIButton button_QQ;
    public UIButton button_Weixin;
    public UIButton button_Youke;

    public UIButton button_GameStart;
    public UIButton button_Disenablelogin;
    public UIButton button_ShowAbout;
    public UIButton button_ShowHelp;
    public UIButton button_MuteGame;
    public UIButton button_CloseGame;
    public UIButton button_CloseJHM;
    public UIButton button_ShowMoreGame;

    public UnityEngine.GameObject commonTextPrefab;
    private UnityEngine.GameObject commonText;

    public UnityEngine.GameObject panel_Login;
    public UnityEngine.GameObject panel_LoginAfter;

    public UILabel label_PlayerID;

    /// <summary>
    /// Set on the first start press so later presses are ignored; nothing here clears it.
    /// </summary>
    private bool enterGameDone = false;
    public UnityEngine.GameObject topPanel;
    public UnityEngine.GameObject leftBottomPanel;
    public UnityEngine.GameObject rightBottomPanel;
    public UnityEngine.GameObject rightTopPanel;

    public UnityEngine.GameObject WelcomeFreeGift;

    public UnityEngine.GameObject MianFeiLingQuObj;

    public UnityEngine.GameObject panel_JHM;

    public UnityEngine.GameObject popup_YongHuXuZhi;//360渠道的用户须知

    void Awake()
    {
        // Must run before the channel check below, which reads the value it stores.
        GetChannel();
        // The notice popup shows only while isFirstEnterGame is still set; EnterGameDone clears
        // that flag.
        if (DataPool.Instance.isFirstEnterGame)
        {
            popup_YongHuXuZhi.SetActive(true);
        }
        else
        {
            popup_YongHuXuZhi.SetActive(false);
        }
        // The gift popup shows only on the LT_360 channel, until CallBack360 records hadEnter360.
        if (DataPool.Instance.channelStr == "LT_360" && !DataPool.Instance.hadEnter360)
        {
            WelcomeFreeGift.gameObject.SetActive(true);
        }
        else
        {
            WelcomeFreeGift.gameObject.SetActive(false);
        }
        
        // Resets shared DataPool navigation state: the current node becomes LoginMenu and the
        // scene-changing flag is cleared.
        DataPool.Instance.m_currentNode = NodeType.LoginMenu;
        DataPool.Instance.m_isChangingScene = false;
        topPanel.SetActive(true);

        EventDelegate.Add(button_QQ.onClick, OnQQButtonClick);
        EventDelegate.Add(button_Weixin.onClick, OnWeiXinButtonClick);
        EventDelegate.Add(button_Youke.onClick, OnYoukeButtonClick);
        EventDelegate.Add(button_GameStart.onClick, OnEnterGameClick);
        EventDelegate.Add(button_Disenablelogin.onClick, OnQuitLoginClick);
        EventDelegate.Add(button_ShowAbout.onClick, OnAboutClick);
        EventDelegate.Add(button_ShowHelp.onClick, OnHelpClick);
        EventDelegate.Add(button_MuteGame.onClick, OnMuteClick);
        EventDelegate.Add(button_CloseGame.onClick, OnCloseClick);
        EventDelegate.Add(button_CloseJHM.onClick, OnJHMClick);

        bool showMoreGame = false;
        bool musicStatus = false;
        // The using blocks dispose the Java class and activity references right after the calls.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                showMoreGame = jo.Call<bool>("isMoreGame");
                musicStatus = jo.Call<bool>("quataNexIsMusic");
            }
        }
        // The more-game button is shown and wired only when the activity reports it; otherwise its
        // handler is never registered.
        if (showMoreGame)
        {
            button_ShowMoreGame.gameObject.SetActive(true);
            EventDelegate.Add(button_ShowMoreGame.onClick, OnMoreGameClick);
        }
        else
        {
            button_ShowMoreGame.gameObject.SetActive(false);
        }
        // OnMuteClick flips the saved effect state rather than setting it, so it is called only when
        // effects are open; if they are already off they stay off.
        if (!musicStatus && DataPool.Instance.cachedData.isEffectOpen)
        {
            OnMuteClick();
        }

        gameObject.SetActive(true);

        panel_Login.SetActive(true);
        button_GameStart.gameObject.SetActive(true);
        button_Disenablelogin.gameObject.SetActive(false);

        // The login type starts as Youke each time this screen wakes.
        DataPool.Instance.m_TencentLoginType = DataPool.TencentLoginType.Youke;

        PopupGiftPakegeManage.Instance.Init();
    }

    private void Start()
    {
        // ShowUI is invoked by name, so renaming it breaks this delayed call.
        Invoke("ShowUI", 1.2f);
        InitUserLabel();
    }


    void OnEnable()
    {
        // Re-applies the saved settings on every activation, including the first one right after
        // Awake.
        AudioManager.effectMute = !DataPool.Instance.cachedData.isEffectOpen;
        AudioManager.muteVoice = !DataPool.Instance.cachedData.isVoiceOpen;

        button_MuteGame.normalSprite = DataPool.Instance.cachedData.isEffectOpen ? "LittleVoiceOpenIcon" : "LittleVoiceOffIcon";
    }

    #region Message Box Handle

    /// <summary>
    /// The three login buttons only pass their type to StatisticsManager's login call.
    /// </summary>
    private void OnQQButtonClick()
    {
        StatisticsManager.TencentLogin(DataPool.TencentLoginType.QQ);
    }
    private void OnWeiXinButtonClick()
    {
        StatisticsManager.TencentLogin(DataPool.TencentLoginType.WeiXin);
    }
    private void OnYoukeButtonClick()
    {
        StatisticsManager.TencentLogin(DataPool.TencentLoginType.Youke);
    }
    private void OnEnterGameClick()
    {
        if (!enterGameDone)
        {
            enterGameDone = true;
            ResourceUtility.inst.Init();
            CommonFunc.StatisticsStartGameButtonClick("开场动画界面", "登录界面", CommonFunc.StartGameType.LoginPanelButton);
            // The 0.4 s delay runs YouKeEnterGame by name, so renaming that method breaks the
            // delayed call.
            Invoke("YouKeEnterGame", 0.4f);
        }
    }

    private void YouKeEnterGame()
    {
        EnterGameDone();
    }
    private void OnQuitLoginClick()
    {
        DataPool.Instance.hadAssembleIP = false;
        StatisticsManager.TencentLoginOut();
        panel_Login.SetActive(true);
        button_Disenablelogin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Public entry for the login flow: once login completes it hides the login panel and shows the
    /// start button.
    /// </summary>
    public void OnLoginFinished()
    {
        panel_Login.SetActive(false);
        button_GameStart.gameObject.SetActive(true);
    }

    private void OnAboutClick()
    {
        // About and Help share one instance made from the prefab on first use; each click only
        // switches its text type and shows it.
        if (commonTextPrefab && !commonText)
        {
            commonText = Instantiate(commonTextPrefab) as UnityEngine.GameObject;
        }
        CommonTextViewModel item = commonText.GetComponent<CommonTextViewModel>();
        item.CommontextType = COMMONTEXTTYPE.ABOUT;
        item.Show();
    }

    private void OnHelpClick()
    {
        if (commonTextPrefab && !commonText)
        {
            commonText = Instantiate(commonTextPrefab) as UnityEngine.GameObject;
        }
        CommonTextViewModel item = commonText.GetComponent<CommonTextViewModel>();
        item.CommontextType = COMMONTEXTTYPE.HELP;
        item.Show();
    }

    void Update()
    {
        // On Android the back key exits straight through the activity's exitGame, with no
        // confirmation.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            RealQuitApp();
        }
    }

    private void OnMuteClick()
    {
        // Flips effects and forces voice to the same new value, so effects on with voice off both
        // become off; the AudioManager flags and the icon then follow.
        DataPool.Instance.cachedData.isEffectOpen = DataPool.Instance.cachedData.isVoiceOpen = !DataPool.Instance.cachedData.isEffectOpen;
        AudioManager.effectMute = !DataPool.Instance.cachedData.isEffectOpen;
        AudioManager.muteVoice = !DataPool.Instance.cachedData.isVoiceOpen;
        AudioManager.Instance.MuteVoice(!DataPool.Instance.cachedData.isVoiceOpen);

        button_MuteGame.normalSprite = DataPool.Instance.cachedData.isEffectOpen ? "LittleVoiceOpenIcon" : "LittleVoiceOffIcon";
    }

    private void RealQuitApp()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Both the close button and the Android back key end the app through this single
                // exitGame call.
                jo.Call("exitGame");
            }
        }
    }

    private void OnCloseClick()
    {
        RealQuitApp();
    }
    #endregion

    private void OnJHMClick()
    {
        panel_JHM.SetActive(true);
    }

    private void OnMoreGameClick()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("quataNexMoreGame");
            }
        }
    }

    public void EnterGameDone()
    {
        // The check keeps avatar 4 from being added twice on repeat entries.
        if (!DataPool.Instance.playerUnit.ContainAvatar(4))
        {
            DataPool.Instance.playerUnit.AddNewAvatar(4);
        }
        // The scene choice below reads PlayerName after the player's EnterGameDone has run.
        DataPool.Instance.playerUnit.EnterGameDone();
        // A new player (still holding the default name "p_...") names the hero first; the naming scene then loads the city.
        SceneSwitch.Instance.ChangeScene(new PreloadSceneData((int)(DataPool.Player.PlayerName.StartsWith("p_") ? GameScene.CREATE_PLAYER : GameScene.MAIN_CITY), null, false), true);

        // ShowUI later compares FromUI with MainMenu to decide on the gift popup.
        DataPool.Instance.FromUI = UI_Manager.Instance.ConvertSceneType((int)SceneType.NONE);

        // Cleared so the notice popup stays hidden on later loads of this screen.
        DataPool.Instance.isFirstEnterGame = false;
        // Re-enables the AudioSource on an object named AudioObject, only if such an object exists
        // in the scene.
        UnityEngine.GameObject gb = UnityEngine.GameObject.Find("AudioObject");
        if (gb != null)
        {
            gb.GetComponent<AudioSource>().enabled = true;
        }
    }

    bool IsNet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }


    #region 新手充值信息发送
    public UnityEngine.GameObject   MsgPanel;  //此物体主用来作为消息提示窗开关使用

    public void OnClickMessageBtn()
    {
       // Each click toggles MsgPanel's active state.
       if(MsgPanel.activeSelf)       
       {  
          MsgPanel.SetActive(false);
       }
       else
       {
          MsgPanel.SetActive(true);
       }
    }

    public void OnClickMoreGameBtn()
    {

    }
    #endregion

    #region Show ui

    private void ShowUI()
    {
        rightBottomPanel.SetActive(true);
        leftBottomPanel.SetActive(true);
        rightTopPanel.SetActive(true);
        AudioManager.PlayAvatarVoice(801);

        // Gift package (2, 1) pops only when FromUI holds MainMenu.
        if (DataPool.Instance.FromUI == NodeType.MainMenu)
        {
            UI_Manager.PopupGiftPakege(2, 1, UI_Manager.PanelType.None);
        }
        SDKCheckNet();
    }

    /*检查是否有网 没网弹窗*/
    void SDKCheckNet() 
    {
        bool isHaveInternet = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                isHaveInternet = jo.Call<bool>("isHaveInternet");
            }
        }

        // Only a false reply opens the MianFeiLingQuObj popup and calls its node's Init; with
        // internet nothing happens.
        if (isHaveInternet == false)
        {
            MianFeiLingQuObj.SetActive(true);
            MianFeiLingQuObj.GetComponent<MianFeiLingQuNode>().Init();
        }
    }

    public void OnMianFeiLingQuBtnClick()
    {
        // m_hadMFLQ makes the reward one-time: the amounts come from the OnlineDiamondNum and
        // OnlineGoldNum rows, go to RMB and Money, and the flag is set; repeat clicks only show
        // the already-claimed hint.
        if (!DataPool.Instance.playerUnit.m_hadMFLQ)
        {
            int num = SheetManager.Others.FindByName("OnlineDiamondNum").BaseValueNum;
            int gold = SheetManager.Others.FindByName("OnlineGoldNum").BaseValueNum;
            DataPool.Instance.playerUnit.AddRMB(num, AnalyzeType.Unknow);
            DataPool.Instance.playerUnit.AddMoney(gold, AnalyzeType.Unknow);
            MianFeiLingQuObj.SetActive(false);
            DataPool.Instance.playerUnit.m_hadMFLQ = true;
            UI_Hint.Show("奖励领取成功", UI_Hint.IconType.None);
        }
        else
        {
            UI_Hint.Show("奖励已领取", UI_Hint.IconType.None);
            MianFeiLingQuObj.SetActive(false);
        }
        // getCoin is sent to the activity in both branches, after the popup is hidden.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getCoin");
            }
        }
    }

    public void OnMianFeiLingQuCancelBtnClick()
    {
        // Cancel tells the activity closeCoin before hiding the popup.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("closeCoin");
            }
        }
        MianFeiLingQuObj.SetActive(false);
    }
    #endregion

    /*所有android交互代码放此下*/
    #region android交互代码

    private void InitUserLabel()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Appends to the label's existing text, so whatever the label already holds acts
                // as the prefix before the user ID.
                label_PlayerID.text += jo.Call<string>("getUserId");
            }
        }
    }

    void GetChannel()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // channelStr is overwritten on every Awake with the activity's current value.
                DataPool.Instance.channelStr = jo.Call<string>("getChannel");
            }
        }
    }

    //360登陆的设置
    public void Login360()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("login_360");
            }
        }
    }
    


    //统计活动的情况
    public void GetActivityPage()
    {
        // Builds a comma-separated list: 'id_0_level' entries for five normal and five money
        // weapon levels, five wing levels and avatars 1 to 5, then money and RMB as 'id_amount_0',
        // with no trailing comma.
        var s = string.Empty; 
        s += "1001_0_" + DataPool.Instance.playerUnit.m_nomalWeaponLevel[0] + ",";
        s += "1002_0_" + DataPool.Instance.playerUnit.m_moneyWeaponLevel[0] + ",";
        s += "1011_0_" + DataPool.Instance.playerUnit.m_nomalWeaponLevel[1] + ",";
        s += "1012_0_" + DataPool.Instance.playerUnit.m_moneyWeaponLevel[1] + ",";
        s += "1021_0_" + DataPool.Instance.playerUnit.m_nomalWeaponLevel[2] + ",";
        s += "1022_0_" + DataPool.Instance.playerUnit.m_moneyWeaponLevel[2] + ",";
        s += "1031_0_" + DataPool.Instance.playerUnit.m_nomalWeaponLevel[3] + ",";
        s += "1032_0_" + DataPool.Instance.playerUnit.m_moneyWeaponLevel[3] + ",";
        s += "1041_0_" + DataPool.Instance.playerUnit.m_nomalWeaponLevel[4] + ",";
        s += "1042_0_" + DataPool.Instance.playerUnit.m_moneyWeaponLevel[4] + ",";
        s += "24_0_" + DataPool.Instance.playerUnit.m_wingsLevel[0] + ",";
        s += "19_0_" + DataPool.Instance.playerUnit.m_wingsLevel[1] + ",";
        s += "14_0_" + DataPool.Instance.playerUnit.m_wingsLevel[2] + ",";
        s += "29_0_" + DataPool.Instance.playerUnit.m_wingsLevel[3] + ",";
        s += "34_0_" + DataPool.Instance.playerUnit.m_wingsLevel[4] + ",";
        AvatarData ad = null;
        // i + 1 maps loop indexes 0–4 to avatar IDs 1–5.
        for (int i = 0; i < 5; i++)
        {
            ad = DataPool.Instance.playerUnit.GetAvatar(i + 1);
            int level = 0;
            if(ad!=null)
            {
                // A missing avatar reports level 0; without avatar 3, for example, its entry reads
                // 3_0_0.
                level = (int)ad.Level;
            }
            s += ((i+1).ToString() + "_0_" + level + ",");
        }
        s += "10000_" + DataPool.Instance.playerUnit.Money + "_0,";
        s += "20000_" + DataPool.Instance.playerUnit.RMB +"_0";
        SheetManager.FoePointRow[] foePointRow = SheetManager.FoePoint.GetAll();
        // The last FoePoint row's ID is treated as the final stage.
        int lastFoePointStageID = foePointRow[foePointRow.Length - 1].ID;
        int lastOpenID = 0;
        // With no passed levels lastOpenID stays 0, so the reported stage becomes 1 unless the
        // final stage ID is also 0.
        if (DataPool.Instance.playerUnit.m_passedLevels.Count > 0)
        {
            lastOpenID = DataPool.Instance.playerUnit.m_passedLevels[DataPool.Instance.playerUnit.m_passedLevels.Count - 1].m_id;
        }
        int lastOpenStageID = lastOpenID;
        
        int currentStageID = 0;
        // The reported stage is one past the last passed level, capped at the final stage: a last
        // passed level of 12 reports 13, but if 12 is the final ID it reports 12.
        if (lastOpenStageID == lastFoePointStageID)
        {
            currentStageID = lastOpenStageID;
        }
        else
        {
            currentStageID = lastOpenStageID + 1;
        }
        
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getActivityPage", currentStageID, s);
            }
        }
    }
    //最终介绍界面的确定按钮点击关闭回调
    public void CallBack360()
    {
        WelcomeFreeGift.SetActive(false);
        // Recording hadEnter360 keeps Awake from showing the gift popup on later loads.
        DataPool.Instance.hadEnter360 = true;
    }

    //360平台的用户协议
    public void CloseYongHuXuZhi()
    {
        popup_YongHuXuZhi.SetActive(false);
    }
    #endregion
}
