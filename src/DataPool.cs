/*
 * Holds the game's shared runtime state as a singleton behaviour: the loaded player, limits read
 * from config sheets, server paths, and flags that steer UI flow and purchases. Each frame, Update
 * regenerates power and keys from stored timestamps. A repeating save serializes the player to
 * JSON and stores an escaped copy in appState, but only when the text changed; QuitSaveToServer
 * uploads that copy after ConnectCenter has resolved the server address. RechargeBegin records a
 * pending charge and hands it to the Android activity. The platform answers through RechargeDone
 * or RechargeFailed with a "type,id" string, and those methods grant goods, refresh open panels,
 * log the charge and report payFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class DataPool : SingletonBehaviour<DataPool>
{
	#region 平台能力
	/// <summary>
	/// Name of the form field that carries the JSON request body posted by ConnectCenter.
	/// </summary>
	private const string PostSecretKey = "request";//POST加密打包的参数

	#region 领取邮件奖励
	private const int GiveingReward = 5;//邮件道具格式状态:5为“类型_数量”
	private const int GivenReward = 1;//邮件道具格式状态*:1为“类型_id_数量”
	#endregion
	#endregion

	#region 其他
	/// <summary>
	/// SaveData and the regeneration step in Update both do nothing until this is true.
	/// </summary>
	[NonSerialized]
	public bool isPlayerUnitInit;

	[NonSerialized]
	public bool isLoginMiGame;

	/// <summary>
	/// Power regeneration limits, filled by InitData from the Others sheet. Update adds
	/// PowerAutoAddNum every PowerAutoAddEspSecond seconds while power is below PowerMax. All three
	/// are zero until InitData runs.
	/// </summary>
	[NonSerialized]
	public int PowerMax;
	[NonSerialized]
	public int PowerAutoAddEspSecond;
	[NonSerialized]
	public int PowerAutoAddNum;

	/// <summary>
	/// Key regeneration limits, filled by InitData and applied by Update in the same way as power.
	/// </summary>
	[NonSerialized]
	public int KeyMax;
	[NonSerialized]
	public int KeyAutoAddEspSecond;
	[NonSerialized]
	public int KeyAutoAddNum;

	[NonSerialized]
	public Dictionary<int, int> m_gemDic;//宝石序列

	public CachedData cachedData = new CachedData();//本地缓存的设置（音效、语音开关）
	#endregion

	#region 各种跳转
	[NonSerialized]
	public int selectAvatarIndex;
	[NonSerialized]
    public enterTryPlayFrom enterTryPlayFrom;  //进入试玩的来源界面
	#endregion

	#region 平台充值
	/// <summary>
	/// Set by ConnectCenter once the URLs have been rebuilt. While it is false, QuitSaveToServer
	/// runs ConnectCenter before uploading.
	/// </summary>
	[NonSerialized]
	public bool hadAssembleIP = false;
	/// <summary>
	/// The "type,id" string of the most recent charge started by RechargeBegin.
	/// </summary>
	public string rmbPayArg;
	/// <summary>
	/// Captured when a charge begins and passed to the charge statistics in RechargeDone.
	/// </summary>
	public int panelID;


	[NonSerialized]
	public int MianFeiLingQuDiamond = 0;
	[NonSerialized]
	public int MianFeiLingQuGold = 0;
	#endregion

	#region 高通平台改造
	public enum BackToMenuType
	{
		AvatarChoice = 0,
		LevelChoice = 1,
		Equipment = 2,
		SkillUpgrade = 3,
		NameUpgrade = 4,
		Endless = 5,
		Wings = 6,
		BOSS = 7,
        AvatarBattleChoice = 8,
	}

	public enum TencentLoginType
	{
		Unknow,
		QQ,
		WeiXin,
		Youke,
	}

	/// <summary>
	/// Created on first use by GetWingsPrefab and keyed by prefab name.
	/// </summary>
	private Dictionary<string, GameObject> m_wingsPrefabs;//翅膀预设缓存字典

	[NonSerialized]
	public PlayerUnit playerUnit;

	public static PointOutScript m_PointOutScript;

	/// <summary>
	/// One-shot purchase callback. RechargeDone invokes it and then clears it, but only for certain
	/// combinations of EnableCloseBillPop and m_GiftBegId.
	/// </summary>
	public static UnityEngine.Events.UnityAction OnBuySucess;

	[NonSerialized]
	public int OpenHardFPID = 202;

	[NonSerialized]
	public int selectAvatarID = 4;

	public const int DEFAULT_WING_LEVEL = 1;//翅膀获得时的等级

	/// <summary>
	/// Returned by GetUniqueIdentifier and sent as the user ID by ConnectCenter. For guest logins
	/// it holds the device identifier. It stays empty until the login callback runs.
	/// </summary>
	[NonSerialized]
	public string m_TencentUID = string.Empty;//高通运营平台上用作服务器账户的唯一标识符

	[NonSerialized]
	public bool isFirstEnterGame = true;//是否第一次进入游戏
	#endregion


	#region old

	/// <summary>
	/// Relative defaults. URLAssemble replaces each one with GlobalDefine.LogicURL followed by its
	/// path.
	/// </summary>
	[NonSerialized]
	public string urlInitTime = "/kjys/nowtime/";
	[NonSerialized]
	public string urlScoreSave = "/gsi/index.php/kjys/newscoreNew";//暂未用到
	[NonSerialized]
	public string urlScoreGet = "/gsi/index.php/kjys/orderNoNew";

	[NonSerialized]
	public string urlDataSave = "/gsi/index.php/singlegame/dataIn";
	[NonSerialized]
	public string urlDataGet = "/gsi/index.php/singlegame/dataOut";
	[NonSerialized]
	public string urlLiBaoOpen = "/kjys/libaoopen";
	[NonSerialized]
	public string urlGift = "/kjys/SW-libao";

	/// <summary>
	/// URLAssemble overwrites this with a path under LogicURL.
	/// </summary>
	[NonSerialized]
	public string urlActiveCoding = "http://gameserver.example:8479/kjys/libao/got?";

	/// <summary>
	/// Stays at -1 until either the server time or the local fallback is stored. IsTimeInited and
	/// the realTime accumulation in Update both test for a value above zero.
	/// </summary>
	private int m_systemTimeFromServer = -1;
	[NonSerialized]
	public GameObject[] m_initialAvatarsObj = new GameObject[5];  //5个初始角色Obj
	private AppState m_appState = new AppState();

	/// <summary>
	/// While this is true, SavePlayerData skips saving. RechargeFailed and avatar purchases also
	/// resume the battle when it is set.
	/// </summary>
	[NonSerialized]
	public bool m_isOnBattleScene;//战斗场景屏蔽内购充值功能入口

	[NonSerialized]
	public bool m_havePopupQianDao = false;

	[NonSerialized]
	public bool m_haveStoreRefresh = false;//判断打开vip商店的时候是否刷新

	[NonSerialized]
	public bool m_isMenuAutoPop = false;//进入战斗/奖励界面后，弹过的界面标志为true，以防全部弹完后又弹

	/// <summary>
	/// Set by RechargeBegin and cleared by both RechargeDone and RechargeFailed.
	/// </summary>
	[NonSerialized]
	public bool m_isRecharging = false;//正在进行充值

	/// <summary>
	/// RechargeBegin returns at once while this is true, so no charge starts during a scene switch.
	/// </summary>
	[NonSerialized]
	public bool m_isChangingScene = false;//正在切换场景

	public bool m_isLastLevelFailed = false; // 上一关是否失败

	/// <summary>
	/// RechargeDone reads this to decide which avatar or wing view to refresh after a purchase.
	/// </summary>
	public NodeType m_currentNode;  //用于记录当前页面的

	[NonSerialized]
	public TencentLoginType m_TencentLoginType = TencentLoginType.Unknow;//用户采用的登录方式（QQ/微信/游客）

	[NonSerialized]
	public BackToMenuType m_backToMenuType; // 返回菜单类型

	[NonSerialized]
	public NodeType FromUI;
	[NonSerialized]
	public bool NextLevel = false;//是否打下一关

	[NonSerialized]
	public int LastFightFPID = 0;
	[NonSerialized]
	public int LastFightFPDiff = 0;

	/// <summary>
	/// Unscaled seconds accumulated by Update, counting only after a time value has been stored.
	/// </summary>
	private float realTime;

	/// <summary>
	/// Throttles the regeneration check in Update to about twice a second.
	/// </summary>
	private float m_updateServerTimer = 0f;

	public string channelStr;

	[NonSerialized]
	public bool hadEnter360 = false;

	/// <summary>
	/// The last JSON written by SaveData. An identical new serialization is not stored again.
	/// </summary>
	[NonSerialized]
	public string lastPlayerStr;

	/// <summary>
	/// Set at the end of OnApplicationQuit, so the final save still runs but any later SaveData
	/// call does nothing.
	/// </summary>
	private bool isQuit;

	/// <summary>
	/// Used for gift purchases (charge type 4) only when none of the gift or store panels is
	/// active.
	/// </summary>
	public event Action<int> BuyGiftSucceededEvent;
	#endregion

	/// <summary>
	/// Static shortcut to the singleton's playerUnit. It is null until that field is assigned.
	/// </summary>
	public static PlayerUnit Player
	{
		get
		{
			return Instance.playerUnit;
		}
	}

	#region 系统时间
	/// <summary>
	/// A parsed server value of zero or less leaves this reporting false.
	/// </summary>
	public bool IsTimeInited()
	{
		return m_systemTimeFromServer > 0;
	}

	/// <summary>
	/// Must run after the sheets are loaded, because each lookup goes through SheetManager.Others
	/// by row name.
	/// </summary>
	public void InitData()
	{
		PowerMax = SheetManager.Others.FindByName("PowerMax").BaseValueNum;
		PowerAutoAddEspSecond = SheetManager.Others.FindByName("PowerAutoAddEspSecond").BaseValueNum;
		PowerAutoAddNum = SheetManager.Others.FindByName("PowerAutoAddNum").BaseValueNum;

		KeyMax = SheetManager.Others.FindByName("KeyMaxNumber").BaseValueNum;
		KeyAutoAddEspSecond = SheetManager.Others.FindByName("KeyAutoAddEspSecond").BaseValueNum;
		KeyAutoAddNum = SheetManager.Others.FindByName("KeyAutoAddNum").BaseValueNum;
	}

	void FixedUpdate()
	{
		if (Player != null)
		{
			Player.RefreshTime();
		}
	}

	/// <summary>
	/// Uses the device clock through CommonFunc, not m_systemTimeFromServer.
	/// </summary>
	public int GetNowTime()
	{
		int time = CommonFunc.GetTimeStamp();
		return time;
	}

	void InitSystemTime()
	{
		m_systemTimeFromServer = CommonFunc.GetTimeStamp();
	}

	public void InitSystemTimeFromServer()
	{
		StartCoroutine(StartInitSystemTimeFromServer());
	}

	/// <summary>
	/// Posts the current local timestamp as field CT. A network error or a response body that is
	/// not an integer falls back to the local clock, so a time value is always stored in the end.
	/// </summary>
	IEnumerator StartInitSystemTimeFromServer()
	{
		WWWForm paramForm = new WWWForm();
		paramForm.AddField("CT", CommonFunc.GetTimeStamp());
		WWW www = new WWW(urlInitTime, paramForm);
		yield return www;
		if (www.error != null)
		{
			InitSystemTimeFromServerError();
		}
		else
		{
			string sTimeStamp = www.text;
			int timeStamp = 0;
			if (!Int32.TryParse(sTimeStamp, out timeStamp))
			{
				InitSystemTimeFromServerError();
			}
			else
			{
				m_systemTimeFromServer = timeStamp;
			}
		}
	}

	void InitSystemTimeFromServerError()
	{
		InitSystemTime();
	}

	public AppState appState
	{
		get { return m_appState; }
		set { m_appState = value; }
	}
	#endregion

	#region 存档
	/// <summary>
	/// InvokeRepeating finds SavePlayerData by its name string, so renaming that method silently
	/// stops saving. The first call comes after 5 seconds, then one every second.
	/// </summary>
	public void StartSaveData()
	{
		//存档
		InvokeRepeating("SavePlayerData", 5, 1f);
	}

	public void SavePlayerData()
	{
		if (m_isOnBattleScene)
		{
			return;
		}
		SaveData();
	}

	public void SaveData()
	{
		if (playerUnit != null && isPlayerUnitInit && !isQuit)
		{
			string jsonString = string.Empty;
			jsonString = JsonMapper.ToJson(playerUnit);
			if (jsonString != lastPlayerStr)
			{
				lastPlayerStr = jsonString;
				string save = jsonString.Replace('\"', '|');
				save = save.Replace(':', '@');
				appState.Player = save;
			}
		}
	}

	/// <summary>
	/// Saves first and sets isQuit last, because SaveData refuses to run once isQuit is true.
	/// </summary>
	void OnApplicationQuit()
	{
		SavePlayerData();

		StatisticsManager.Logout();
		StatisticsManager.exitApp();

		isQuit = true;
	}
	#endregion

	#region 充值相关


	/// <summary>
	/// Looks up the price in the ChargingPoint sheet by charge type and ID. RechargeDone passes ID
	/// 0 for some types.
	/// </summary>
	float GetRechargeTakeRMB(int item_type, int item_id)
	{
		float rmb = 0f;

		rmb = SheetManager.ChargingPoint.FindBytype_id(item_type, item_id).price;

		return rmb;
	}

	/// <summary>
	/// Builds the payload as "type,id"; for example, type 4 with ID 102 gives "4,102". The type and
	/// ID are also kept in fields so that miLoginCallBack can replay the charge. _chargeNum is sent
	/// only in the Android call. GetHaveApkPay returns true as shown, so the activity's pay method
	/// is the branch that runs.
	/// </summary>
	public void RechargeBegin(int _chargeType, int _chargeID, int _chargeNum, int _chargePanel = 0)
	{
		if (m_isChangingScene)
		{
			return;
		}

		string unityObjName = "JavaInterface";//本脚本绑定的游戏物体名
		string unityMethodName = "handleResult";//接受返回值的方法名			
		string v = _chargeType + "," + _chargeID; //传输的参数，相当于存储起来备用！		

		rechargeBeginSave = v;
		chargeType = _chargeType;
		chargeID = _chargeID;
		m_isRecharging = true;
		rmbPayArg = v;
		panelID = CommonFunc.ReturnPanelID();
		//back editor
		if (!GetHaveApkPay())
		{
			//back editor
			GameObject tmp = GameObject.Find(unityObjName);
			// Sends the payload to the handleResult method of the JavaInterface object in the
			// scene.
			tmp.SendMessage(unityMethodName, v);
		}
		else
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("pay", unityObjName, unityMethodName, v, _chargeType, _chargeID, _chargeNum);
				}
			}
		}
	}

	/// <summary>
	/// Maps a charge ID to a three-digit billing code. IDs 101 to 107 pass isConsume as true; IDs
	/// 1, 3 and 11 to 15 pass false. Any other ID makes no call.
	/// </summary>
	void CallBiling(int _chargeType, int _chargeID)
	{
		if (_chargeID == 101)
		{
			Billing("001", true);//大礼包1支付
		}
		else if (_chargeID == 102)
		{
			Billing("002", true);//大礼包2支付
		}
		else if (_chargeID == 103)
		{
			Billing("003", true);//大礼包3支付
		}
		else if (_chargeID == 104)
		{
			Billing("004", true);//大礼包4支付
		}
		else if (_chargeID == 105)
		{
			Billing("005", true);//大礼包5支付
		}
		else if (_chargeID == 106)
		{
			Billing("006", true);//大礼包6支付
		}
		else if (_chargeID == 3)
		{
			Billing("007", false);//钻石购买支付
		}
		else if (_chargeID == 1)
		{
			Billing("008", false);//翅膀1支付
		}
		else if (_chargeID == 11)
		{
			Billing("009", false);//捕捉币等级1支付
		}
		else if (_chargeID == 12)
		{
			Billing("010", false);//捕捉币等级2支付
		}
		else if (_chargeID == 13)
		{
			Billing("011", false);//捕捉币等级3支付
		}
		else if (_chargeID == 14)
		{
			Billing("012", false);//捕捉币等级4支付
		}
		else if (_chargeID == 15)
		{
			Billing("013", false);//捕捉币等级5支付
		}
		else if (_chargeID == 107)
		{
			Billing("014", true);//月卡支付
		}
	}

	public static void CheckBilingGameBackgroundMusic()
	{

	}

	public static void BilingInit()
	{

	}

	public static void Billing(string code, bool isConsume)
	{

	}

	public void OnBillingResult(string data)
	{

	}

	public static bool GetHaveApkPay()
	{
		return true;
	}

	/// <summary>
	/// Pending charge data written by RechargeBegin and read by miLoginCallBack.
	/// </summary>
	private string rechargeBeginSave = string.Empty;
	private int chargeType;
	private int chargeID;

	/// <summary>
	/// Runs only when the callback text is exactly "OK". It replays the pending charge to the
	/// activity, with results sent to GlobalObject.RechargeDone. Types 1, 2, 3, 5 and 6 use
	/// buy_complex and all other types use buy_singular. Nothing is replayed while the stored type
	/// or ID is zero, which is the case before any charge has begun.
	/// </summary>
	public void miLoginCallBack(string readCallBack)
	{
		if (readCallBack == "OK")
		{
			string unityObjName = "GlobalObject";//本脚本绑定的游戏物体名
			string unityMethodName = "RechargeDone";//接受返回值的方法名			
			isLoginMiGame = true;

			if (rechargeBeginSave != null && chargeType != 0 && chargeID != 0)
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						if (chargeType == 1 || chargeType == 2 || chargeType == 3 || chargeType == 5 || chargeType == 6)
						{
							jo.Call("buy_complex", unityObjName, unityMethodName, rechargeBeginSave, chargeType, chargeID);
						}
						else
						{
							jo.Call("buy_singular", unityObjName, unityMethodName, rechargeBeginSave, chargeType, chargeID);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The first comma-separated value is the charge type, and this local copy hides the field of
	/// the same name. For types other than 1 and 2, it resumes the battle without the resume prompt
	/// and shows the level panel's recommend tag again. In every case it then reports
	/// payFinish(false) to the activity.
	/// </summary>
	public void RechargeFailed(string data)
	{
		m_isRecharging = false;
		int[] DataArr = SheetUtility.SplitByComma(data);
		int chargeType = DataArr[0];
		if (m_isOnBattleScene && chargeType != 1 && chargeType != 2)
		{
			BattleManager.Instance.MakeGameContinue();
			BattleManager.Instance.isShowResume = false;
		}
		if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelDetailPanel) && chargeType != 1 && chargeType != 2)
		{
			UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).ShowOrHideRecommendTag(true);
		}
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("payFinish", false);
			}
		}
	}

	/// <summary>
	/// Expects "loginType,uid" with at least two non-empty parts, because empty entries are removed
	/// before indexing. Types 1, 2 and 3 set the login kind; any other value keeps the previous
	/// kind. Guest logins replace the UID with the device identifier before the welcome screen is
	/// notified.
	/// </summary>
	public void TencentLoginDone(string readCallBack)
	{
		string[] resultArr = readCallBack.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		string loginTypeStr = resultArr[0];
		string UIDStr = resultArr[1];
		if (loginTypeStr == "1")
		{
			m_TencentLoginType = TencentLoginType.QQ;
		}
		else if (loginTypeStr == "2")
		{
			m_TencentLoginType = TencentLoginType.WeiXin;
		}
		else if (loginTypeStr == "3")
		{
			m_TencentLoginType = TencentLoginType.Youke;
		}

		m_TencentUID = UIDStr;
		if (m_TencentLoginType == TencentLoginType.Youke)
		{
			m_TencentUID = SystemInfo.deviceUniqueIdentifier;
		}

		SingletonBehaviour<UI_Welcome>.Instance.OnLoginFinished();
	}

	public void TencentExchangeToWelcome()
	{
		SingletonBehaviour<SceneSwitch>.Instance.ChangeScene(new PreloadSceneData(0), false);
	}

	/// <summary>
	/// The first two comma-separated values are the charge type and ID. The type-specific branch
	/// runs first. Then the price is looked up, the charge is logged, and payFinish(true) is sent
	/// to the activity.
	/// </summary>
	public void RechargeDone(string data)
	{
		m_isRecharging = false;
		int[] DataArr = SheetUtility.SplitByComma(data);
		int chargeType = DataArr[0];
		int chargeID = DataArr[1];

		if (chargeType == 1) //大礼包
		{
			// Grants the Store row of type 1 at index chargeID. When the store panel is closed,
			// EnableCloseBillPop chooses the follow-up: 1 always fires OnBuySucess; 2 fires it
			// only for m_GiftBegId 2; 3 only for 1; 4 for 1 or 2. Every other case calls
			// StaticBuySuccess on m_PointOutScript when that is set.
			Player.BuyStoreItemsSucceed(SheetManager.Store.FindByType_Idx(1, chargeID).id);

			if (!UI_Manager.IsPanelActive(UI_Manager.PanelType.QuataNexStorePanel))
			{
				//侧步在按钮跳转的界面购买，回到原界面弹出界面
				if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 1)
				{
					if (OnBuySucess != null)
						OnBuySucess();
					OnBuySucess = null;
				}
				else if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 2)
				{
					if (PointOutScript.m_GiftBegId == 2)
					{
						if (OnBuySucess != null)
							OnBuySucess();
						OnBuySucess = null;
					}
					else
						if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();
				}
				else if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 3)
				{
					if (PointOutScript.m_GiftBegId == 1)
					{
						if (OnBuySucess != null)
							OnBuySucess();
						OnBuySucess = null;
					}
					else
						if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();
				}
				else if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 4)
				{
					if (PointOutScript.m_GiftBegId == 2 || PointOutScript.m_GiftBegId == 1)
					{
						if (OnBuySucess != null)
							OnBuySucess();
						OnBuySucess = null;
					}
					else
						if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();
				}
				else
					if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();

				// Resets the gift marker so the next purchase starts with no gift context.
				PointOutScript.m_GiftBegId = 0;
			}
		}
		else if (chargeType == 2) //钻石
		{
			// Same flow as type 1, but the Store row is taken from type 0.
			Player.BuyStoreItemsSucceed(SheetManager.Store.FindByType_Idx(0, chargeID).id);

			if (!UI_Manager.IsPanelActive(UI_Manager.PanelType.QuataNexStorePanel))
			{
				//侧步在按钮跳转的界面购买，回到原界面弹出界面
				if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 1)
				{
					if (OnBuySucess != null)
						OnBuySucess();
					OnBuySucess = null;
				}
				else if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 2)
				{
					if (PointOutScript.m_GiftBegId == 2)
					{
						if (OnBuySucess != null)
							OnBuySucess();
						OnBuySucess = null;
					}
					else
						if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();
				}
				else if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 3)
				{
					if (PointOutScript.m_GiftBegId == 1)
					{
						if (OnBuySucess != null)
							OnBuySucess();
						OnBuySucess = null;
					}
					else
						if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();
				}
				else if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.EnableCloseBillPop == 4)
				{
					if (PointOutScript.m_GiftBegId == 2 || PointOutScript.m_GiftBegId == 1)
					{
						if (OnBuySucess != null)
							OnBuySucess();
						OnBuySucess = null;
					}
					else
						if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();
				}
				else
					if (m_PointOutScript != null) m_PointOutScript.StaticBuySuccess();

				PointOutScript.m_GiftBegId = 0;
			}
		}
		else if (chargeType == 3) // 购买体力
		{
			UI_Manager.GetPanel<UI_DeadDialogPanel>(UI_Manager.PanelType.DeadDialogPanel).OnYesButtonClickBuyFinish();
		}
		else if (chargeType == 4) //大礼包
		{
			// 固定礼包界面自己发放礼包内容，其他地方买的礼包按活动表发放
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.WeaponGiftPanel))
			{
				UI_Manager.GetPanel<UI_GiftWeaponPanel>(UI_Manager.PanelType.WeaponGiftPanel).BuyFinished();
			}
			else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.DefendGiftPanel))
			{
				UI_Manager.GetPanel<UI_GiftDefendePanel>(UI_Manager.PanelType.DefendGiftPanel).BuyFinished();
			}
			else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.CheapBuyPanel))
			{
				UI_Manager.GetPanel<UI_CheapBuyPanel>(UI_Manager.PanelType.CheapBuyPanel).BuyFinished();
			}
			else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.QuataNexStorePanel))
			{
				UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel).BuyGiftSucceed(chargeID);
			}
			else if (BuyGiftSucceededEvent != null)
			{
				BuyGiftSucceededEvent(chargeID);
			}
			else if(UI_Manager.CurPanelType == UI_Manager.PanelType.LevelChoicePanel){
				CommonFunc.BuyGiftSucceed(chargeID);
			}
			else
			{
				CommonFunc.BuyGiftSucceed(chargeID);
			}


			// Refreshes the weapon sub-panel only when it exists, is active, and the current node
			// is not the login menu.
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.ChoiceAvatarPanel) && m_currentNode != NodeType.LoginMenu && UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_weaponPanel != null && UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_weaponPanel.gameObject.activeSelf)
			{
				UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_weaponPanel.Refresh();
			}

			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelDetailPanel))
			{
				UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).Refresh();
			}

		}
		else if (chargeType == 5) //捕将币升级
		{
			// Both paths call BuyMoneyWeapon; they differ only in which views are rebuilt
			// afterwards.
			UI_Hint.Show(CommonFunc.getCN("一键进化成功"), UI_Hint.IconType.None);
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.ActorMenu)
			{
				UI_AvatarChoicePanel avatarChoicePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
				Player.BuyMoneyWeapon(chargeID);
				avatarChoicePanel.CreatGoldAvatarMode();
				avatarChoicePanel.RefreshAvatarBottomBtn();
				avatarChoicePanel.RefreshBottomPrice();
				// 展示升级特效
				avatarChoicePanel.ShowLevelUpEffect();

				// Indexes the wing list with selectAvatarID - 1. With the default ID of 4, that is
				// index 3.
				if (Player.m_wingsLevel[selectAvatarID - 1] > 0)
				{
					avatarChoicePanel.ShowWings();
				}
			}
			else
			{
				Player.BuyMoneyWeapon(chargeID);
				if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
				{
					UI_AvatarChoicePanel avatarChoicePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
					if (avatarChoicePanel.m_recommendView.isShow)
					{
						avatarChoicePanel.m_recommendView.RecommendViewShow();
						avatarChoicePanel.CheckAiGeShiShowShield();
						avatarChoicePanel.avatarInfoBar.Refresh();
						avatarChoicePanel.RefreshBottomPrice();
						avatarChoicePanel.RefreshWeaponEffect();

						AudioManager.PlayAvatarVoice(avatarChoicePanel.m_currentWeaponMenuBottomBtnAudioID);
					}
				}
				if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WeaponMenu)
				{
					UI_AvatarChoicePanel avatarChoicePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
					avatarChoicePanel.m_weaponPanel.MoneyLevelUpSuccess();
				}

				if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
				{
					UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel).OnBuySuccess();
				}

				if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
				{
					UI_Manager.GetPanel<UI_LevelFailPanel>(UI_Manager.PanelType.LevelFailPanel).OnBuySuccess();
				}
			}
		}
		else if (chargeType == 6) //关卡购买钻石  逻辑拆分到LevelChoiceNotEnoughPanel,DeadDialogPanel,DailyRewardsPopup，根据返回的chargeType进行不同的处理
		{
		}
		else if (chargeType == 7) //购买捕将
		{
			UI_Hint.Show(CommonFunc.getCN("捕将购买成功"), UI_Hint.IconType.Hook);
			Player.AddNewAvatar(chargeID);
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.ChoiceAvatarPanel))
			{
				UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_playerLevelUpView.gameObject.GetComponent<PlayerLevelUpView>().RmbBuyAvatarSuccessCallBack();
			}

			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelDetailPanel))
			{
				UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel).OnBuyAvatarSuccess();
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
			{
				UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel).OnBuySuccess();
			}

			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
			{
				UI_Manager.GetPanel<UI_LevelFailPanel>(UI_Manager.PanelType.LevelFailPanel).OnBuySuccess();
			}

			if (m_isOnBattleScene)
			{
				BattleManager.Instance.MakeGameContinue();
				BattleManager.Instance.isShowResume = true;

				Singleton<PlayerPropertyUpdate>.Instance.AddNewBuyAvatar();
			}
		}
		else if (chargeType == 8) //捕将一键满级
		{
			UI_Hint.Show(CommonFunc.getCN("捕将一键满级成功"), UI_Hint.IconType.None);
			LevelUpEffShow.Show(true);
			// Sums the experience of every level from the current one up to the maximum,
			// inclusive. For example, with the avatar at level 8 and a maximum of 10, the Exp of
			// rows 8, 9 and 10 is added in one call.
			int totalExp = 0;
			int level = (int)Player.GetAvatar(chargeID).Level;
			for (int i = level; i <= AvatarData.GetMaxLevel(); i++)
			{
				totalExp += SheetManager.AvatarLevelExp.FindByLevel(i).Exp;
			}
			Player.GetAvatar(chargeID).AddExp(totalExp, AnalyzeType.RMBBuy);

			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.ChoiceAvatarPanel))
			{
				UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_playerLevelUpView.gameObject.GetComponent<PlayerLevelUpView>().RmbBuyOneKeytoMaxLevel();
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
			{
				UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel).OnBuySuccess();
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
			{
				UI_Manager.GetPanel<UI_LevelFailPanel>(UI_Manager.PanelType.LevelFailPanel).OnBuySuccess();
			}

		}
		else if (chargeType == 9)
		{
			// Adds 30 VIP days plus the diamond bonus from the VIPBuyGetDiamondNumber row.
			Player.VIPRemainingDay += 30;
			int giveRMB = SheetManager.Others.FindByName("VIPBuyGetDiamondNumber").BaseValueNum;
			Player.AddRMB(giveRMB, AnalyzeType.VIP);
		}
		else if (chargeType == 10)  //购买战翅
		{
			// Later checks overwrite earlier ones. An open fail panel wins over an open success
			// panel, and both win over the current node; the value stays null when nothing
			// matches.
			string fromWichUI = null;
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
			{
				fromWichUI = "出战界面";
			}
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
			{
				fromWichUI = "战翅界面";
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
			{
				fromWichUI = "胜利结算界面";
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
			{
				fromWichUI = "失败结算界面";
			}
			// BuyWing sets the wing level to 1, and does nothing if the wing is already owned.
			BuyWing(chargeID, fromWichUI);

			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
			{
				UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_recommendView.BuyWingSuccess();
			}

			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
			{
				UI_NewWingPanel newWingPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_wingPanel.GetComponent<UI_NewWingPanel>();
				newWingPanel.OnBuyWingSuccess();
			}

			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
			{
				UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel).OnBuySuccess();
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
			{
				UI_Manager.GetPanel<UI_LevelFailPanel>(UI_Manager.PanelType.LevelFailPanel).OnBuySuccess();
			}
			UI_Hint.Show(CommonFunc.getCN(" 战翅觉醒成功"), UI_Hint.IconType.None);
		}
		else if (chargeType == 11)  //战翅升级
		{
			string fromWichUI = null;
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
			{
				fromWichUI = "出战界面";
			}
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
			{
				fromWichUI = "战翅界面";
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
			{
				fromWichUI = "胜利结算界面";
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
			{
				fromWichUI = "失败结算界面";
			}

			LevelupWingToMax(chargeID, fromWichUI);
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.RecommendMenu)
			{
				UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_recommendView.LevelUpWingSuccess();
			}
			if (SingletonBehaviour<DataPool>.Instance.m_currentNode == NodeType.WingsMenu)
			{
				UI_NewWingPanel newWingPanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_wingPanel.GetComponent<UI_NewWingPanel>();
				newWingPanel.OnOneKeyLevelupSuccess();
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel))
			{
				UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel).OnBuySuccess();
			}
			if (UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel))
			{
				UI_Manager.GetPanel<UI_LevelFailPanel>(UI_Manager.PanelType.LevelFailPanel).OnBuySuccess();
			}
			UI_Hint.Show(CommonFunc.getCN("战翅一键满级成功"), UI_Hint.IconType.None);
		}

		// For these types the ID is cleared before the price lookup and the statistics key. The
		// key joins type and ID as text: type 4 with ID 102 gives 4102, and type 5 gives 50.
		if (chargeType == 5 || chargeType == 8 || chargeType == 10 || chargeType == 11)
		{
			chargeID = 0;
		}
		Debug.LogWarning("页面id:----->>>>>>>>>>>>>>>" + panelID.ToString());
		float rmb = GetRechargeTakeRMB(chargeType, chargeID);
		string sChargeID = chargeType.ToString() + chargeID.ToString();

		#region 商城优化统计
		// Popup purchases clear the popup flag and also report the source and destination UI.
		if (VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel.m_isPopupPanel)
		{
			VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel.m_isPopupPanel = false;
			StatisticsManager.charge(rmb, Convert.ToInt32(sChargeID), -9999, Player.GetMaxPassedFoePointID(1), panelID, VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.FromUI, VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.DestinationUI);
		}
		else
		{
			StatisticsManager.charge(rmb, Convert.ToInt32(sChargeID), -9999, Player.GetMaxPassedFoePointID(1), panelID);
		}
		#endregion

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("payFinish", true);
			}
		}
	}//充值确认

	#region 计费回调函数
	/*  
	 * 计费回调函数
	 */
	void BillingCallBackOperation() //计费回调函数
	{
		if (UI_Manager.CurPanelType == UI_Manager.PanelType.AvatarAttributePanel)
		{
		}
		else if (UI_Manager.CurPanelType == UI_Manager.PanelType.EquipmentPanel)
		{

		}
		else if (UI_Manager.IsPanelActive(UI_Manager.PanelType.TryBuyPanel))
		{

		}
		else if (UI_Manager.CurPanelType == UI_Manager.PanelType.DrawCardPanel)
		{

		}
		else if (UI_Manager.CurPanelType == UI_Manager.PanelType.WingsPanel)
		{

		}
		else if (UI_Manager.CurPanelType == UI_Manager.PanelType.NewStorePanel)
		{

		}
		else if (UI_Manager.CurPanelType == UI_Manager.PanelType.SkillPanel)
		{

		}
		else if (UI_Manager.CurPanelType == UI_Manager.PanelType.PlayerPropPanel)
		{

		}
		else if (UI_Manager.CurPanelType == UI_Manager.PanelType.LevelChoicePanel)
		{

		}
	}
	#endregion
	#endregion


	#region 调用基本功能
	/// <summary>
	/// Starts the wait on the singleton, so the callback fires only while that object is alive and
	/// active. WaitForSeconds counts scaled time, so a time scale of zero delays the callback
	/// indefinitely.
	/// </summary>
	public static void DelayCallFunction(float duration, EventDelegate.Callback yourFunc)
	{
		Instance.StartCoroutine(Instance.DelayCallFunctionDo(duration, yourFunc));
	}

	IEnumerator DelayCallFunctionDo(float duration, EventDelegate.Callback yourFunc)
	{
		yield return new WaitForSeconds(duration);
		yourFunc();
	}


	public static void SubmitEndlessLevelPoint(int level, string place, string mode, int point)
	{
	}

	/// <summary>
	/// Returns an empty string until the login callback has set the UID.
	/// </summary>
	public static string GetUniqueIdentifier()
	{
		return Instance.m_TencentUID;
	}
	#endregion


	#region Exit
	/// <summary>
	/// Every half second it checks power and keys against the device clock. The stored time moves
	/// forward by exactly one interval per grant, so a long gap is caught up one step per check.
	/// For example, with an interval of 300, a last time of 1000 and a current time of 1950, grants
	/// occur at 1300, 1600 and 1900, and then stop. At the cap the timestamp does not move, so the
	/// catch-up begins once the value falls below the cap.
	/// </summary>
	void Update()
	{
		if (playerUnit == null)
		{
			return;
		}

		if (m_systemTimeFromServer > 0)
		{
			realTime += Time.unscaledDeltaTime;
		}

		m_updateServerTimer += Time.unscaledDeltaTime;
		if (m_updateServerTimer > 0.5 && isPlayerUnitInit)
		{
			int nowTime = GetNowTime();
			if (nowTime - playerUnit.LastAutoAddPowerTime >= PowerAutoAddEspSecond)
			{
				if ((int)playerUnit.Power < PowerMax)
				{
					playerUnit.AddPower(PowerAutoAddNum, AnalyzeType.AutoAddPower);
					playerUnit.LastAutoAddPowerTime = playerUnit.LastAutoAddPowerTime + PowerAutoAddEspSecond;
				}
			}

			if (nowTime - playerUnit.LastAutoAddKeyTime >= KeyAutoAddEspSecond)
			{
				if (playerUnit.KeyCount < KeyMax)
				{
					playerUnit.AddKey(KeyAutoAddNum, AnalyzeType.AutoAddKey);
					playerUnit.LastAutoAddKeyTime = playerUnit.LastAutoAddKeyTime + KeyAutoAddEspSecond;
				}
			}
			m_updateServerTimer = 0;
		}
	}

	/// <summary>
	/// Asks the Android activity to exit through its exitGame method.
	/// </summary>
	void RealQuitApp()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("exitGame");
			}
		}
	}

	public void RealRealQuitApp()
	{
		Application.Quit();
	}

	/// <summary>
	/// The save string is captured before any waiting, so changes made during the upload are not
	/// included. The copy is uploaded under an "UP_" key, and under an "AT_" key only if the first
	/// upload succeeded. The app exits only when the last upload succeeded; otherwise a failure
	/// hint is shown and the app stays open.
	/// </summary>
	public IEnumerator QuitSaveToServer()
	{
		DataPersistence persistence = SingletonBehaviour<DataPersistence>.Instance;
		string playerString = appState.Player;
		if (!hadAssembleIP)
		{
			yield return StartCoroutine(ConnectCenter(GetUniqueIdentifier()));
		}

		DebugConsole.Log("2222222222");
		yield return StartCoroutine(persistence.SaveToServer("UP_" + persistence.GetPlayerAccount(), playerString));

		if (persistence.lastIsOk)
		{
			DebugConsole.Log("333333333333");
			yield return StartCoroutine(persistence.SaveToServer("AT_" + persistence.GetPlayerAccount(), playerString));
		}
		else
		{
			UI_Hint.Show(CommonFunc.getCN("UploadDataFailed"), UI_Hint.IconType.Exclamation);
		}

		if (persistence.lastIsOk)
		{
			RealQuitApp();
		}
	}
	#endregion


	#region 网络连接
	bool IsNet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
	#endregion


	#region 导架构新添加
	/// <summary>
	/// Null results from Resources.Load are cached as well, so a missing prefab is not looked up
	/// again.
	/// </summary>
	public GameObject GetWingsPrefab(string prefabName)
	{
		if (m_wingsPrefabs == null)
		{
			m_wingsPrefabs = new Dictionary<string, GameObject>();
		}

		if (m_wingsPrefabs.ContainsKey(prefabName))
		{
			return m_wingsPrefabs[prefabName];
		}

		var prefab = Resources.Load(string.Format("UI_Public/Zhujue_Chibang/{0}", prefabName)) as GameObject;
		m_wingsPrefabs.Add(prefabName, prefab);
		return prefab;
	}
	/// <summary>
	/// Prefixes every path with GlobalDefine.LogicURL, which must already hold the resolved server
	/// address.
	/// </summary>
	public void URLAssemble()
	{
		string requestInitTime = "/kjys/nowtime/";
		string requestScoreSave = "/gsi/index.php/kjys/newscoreNew";
		string requestScoreGet = "/gsi/index.php/kjys/orderNoNew";
		string requestSaveData = "/gsi/index.php/singlegame/dataIn";
		string requestGetData = "/gsi/index.php/singlegame/dataOut";
		string requestGetGiftOpen = "/kjys/libaoopen";
		string requestGift = "/kjys/SW-libao";
		string requestActiveCoding = "/kjys/libao/got_lb/index.php?";

		urlInitTime = GlobalDefine.LogicURL + requestInitTime;
		urlScoreSave = GlobalDefine.LogicURL + requestScoreSave;
		urlScoreGet = GlobalDefine.LogicURL + requestScoreGet;
		urlDataSave = GlobalDefine.LogicURL + requestSaveData;
		urlDataGet = GlobalDefine.LogicURL + requestGetData;
		urlLiBaoOpen = GlobalDefine.LogicURL + requestGetGiftOpen;
		urlGift = GlobalDefine.LogicURL + requestGift;
		urlActiveCoding = GlobalDefine.LogicURL + requestActiveCoding;
	}

	/// <summary>
	/// Seeds the server URL and area from the player's saved values, then asks the centre server
	/// for the current URL. It retries at once, with no delay or limit, on a network error, on
	/// errorId "1", or on an empty URL. A saved area of 0 is replaced by the area the server
	/// returns. With no network it skips straight to loading server data and waits, frame by frame,
	/// until that load is done.
	/// </summary>
	public IEnumerator ConnectCenter(string userID)
	{
		GlobalDefine.LogicURL = Player.LogicURL;
		GlobalDefine.AreaID = Player.AreaID;
		if (IsNet())
		{
			string url = "http://gameserver.example:8179/kjys/userAreaInfo";
			WWWForm paramForm = new WWWForm();
			JsonData json = new JsonData();
			json["userId"] = userID;
			json["areaId"] = GlobalDefine.AreaID;
			paramForm.AddField(PostSecretKey, json.ToJson());
			WWW www = new WWW(url, paramForm);
			yield return www;

			if (www.error != null)
			{
				yield return StartCoroutine(ConnectCenter(userID));
				yield break;
			}
			else
			{
				JsonData result = JsonMapper.ToObject(www.text);
				if (result["errorId"].ToString().Equals("1"))
				{
					yield return StartCoroutine(ConnectCenter(userID));
					yield break;
				}
				else
				{
					GlobalDefine.LogicURL = result["url"].ToString();
					Player.LogicURL = GlobalDefine.LogicURL;
					DebugConsole.Log(Player.LogicURL);
					DebugConsole.Log(urlDataGet);
					if (Player.LogicURL == null || Player.LogicURL == string.Empty)
					{
						yield return StartCoroutine(ConnectCenter(userID));
						yield break;
					}
					else
					{
						if (GlobalDefine.AreaID == 0)
						{
							GlobalDefine.AreaID = int.Parse(result["areaId"].ToString());
							Player.AreaID = GlobalDefine.AreaID;
						}
						URLAssemble();

						hadAssembleIP = true;
					}
				}
			}
		}

		ServerDataManager.I.LoadData();
		while (!ServerDataManager.I.IsReadDone)
		{
			yield return null;
		}
	}
	#endregion

	#region 服务端排名奖励领取相关
	#endregion

	#region 翅膀系统
	/// <summary>
	/// Sorts the Store rows of the given type in ascending order, by RMBCount for type 1 and by
	/// GoldCount otherwise. It returns the first row whose amount covers the cost. For example,
	/// with RMB counts of 60, 300 and 980 and a cost of 200, the 300 row's ID is returned. It
	/// returns 0 when no row is enough, and also for types other than 0 and 1.
	/// </summary>
	public int GetNearestBilling(int type, int cost)
	{
		int temp = type;
		List<SheetManager.StoreRow> priceNearItemss = SheetManager.Store.FindByType(temp);
		priceNearItemss.Sort((SheetManager.StoreRow r, SheetManager.StoreRow n) =>
		{
			if (temp == 1)
			{
				return r.RMBCount.CompareTo(n.RMBCount);
			}
			return r.GoldCount.CompareTo(n.GoldCount);
		});
		for (int i = 0; i < priceNearItemss.Count; i++)
		{
			if (priceNearItemss[i].commodity_type == temp)
			{
				if (temp == 1)
				{
					if (priceNearItemss[i].RMBCount >= cost)
					{
						return priceNearItemss[i].id;
					}
				}
				else if (temp == 0)
				{
					if (priceNearItemss[i].GoldCount >= cost)
					{
						return priceNearItemss[i].id;
					}
				}
				else
				{
					Debug.Log("购买类型错误");
				}
			}
		}
		return 0;
	}

	//获取未解锁的战将物品
	public static List<int> GetLockedAvatarIDs()
	{
		// Avatar IDs are fixed at 1 to 5 here and in the other ID lists below.
		List<int> lockedIDs = new List<int>();
		for (int i = 1; i <= 5; i++)
		{
			if (!IsAvatarUnlocked(i))
			{
				lockedIDs.Add(i);
			}
		}
		return lockedIDs;
	}
	//获取解锁的战将物品
	public static List<int> GetUnlockAvatarIDs()
	{
		List<int> lockedIDs = new List<int>();
		for (int i = 1; i <= 5; i++)
		{
			if (IsAvatarUnlocked(i))
			{
				lockedIDs.Add(i);
			}
		}
		return lockedIDs;
	}
	//是否解锁
	public static bool IsAvatarUnlocked(int avatarID)
	{

		// A cached trial avatar takes precedence: it counts as unlocked while trial uses remain.
		// Any other avatar counts as unlocked only if it is owned and is not a trial avatar.
		var cacheAvatarTryData = DataPool.Player.m_cacheTryData;
		if (cacheAvatarTryData.m_avatarID == avatarID)
		{
			return cacheAvatarTryData.m_tryLeaveTimes > 0;
		}
		else
		{
			var avatarData = DataPool.Player.GetAvatar(avatarID);
			if (avatarData != null)
			{
				return !avatarData.isTryAvatar;
			}
			return false;
		}


	}
	//获取非满级的战将物品
	public static List<int> GetNotMaxLevelAvatarIDs()
	{
		List<int> lockedIDs = new List<int>();
		for (int i = 1; i <= 5; i++)
		{
			if (!IsAvatarMaxLevel(i))
			{
				lockedIDs.Add(i);
			}
		}
		return lockedIDs;
	}
	//是否是最大等级
	public static bool IsAvatarMaxLevel(int avatarID)
	{
		// A missing avatar counts as being at maximum level, so unowned avatars never appear in
		// GetNotMaxLevelAvatarIDs.
		AvatarData avatar = DataPool.Player.GetAvatar(avatarID);
		if (avatar == null)
		{
			return true;
		}
		return (int)avatar.Level >= AvatarData.GetMaxLevel();
	}

	//获取未解锁的翅膀物品
	public static List<int> GetLockedWingIDs()
	{
		List<int> lockedIDs = new List<int>();
		for (int i = 1; i <= 5; i++)
		{
			if (!IsWingUnlocked(i))
			{
				lockedIDs.Add(i);
			}
		}
		return lockedIDs;
	}

	//是否解锁
	public static bool IsWingUnlocked(int wingID)
	{
		var avatarWingID = wingID - 1;
		// Indexes the list directly, so IDs outside the list's range throw, unlike
		// GetAvatarWingLevel.
		return DataPool.Player.m_wingsLevel[avatarWingID] > 0;
	}

	//获取非满级的战将物品
	public static List<int> GetNotMaxWingIDs()
	{
		List<int> lockedIDs = new List<int>();
		for (int i = 1; i <= 5; i++)
		{
			if (!IsWingMaxLevel(i))
			{
				lockedIDs.Add(i);
			}
		}
		return lockedIDs;
	}
	private static int s_wingMaxLevel_lazy = -1;
	public static int wingMaxLevel
	{
		get
		{
			// Re-reads the sheet on each access while the stored value is zero or less.
			if (s_wingMaxLevel_lazy <= 0)
			{
				s_wingMaxLevel_lazy = SheetManager.Others.FindByName("WingMaxLevel").BaseValueNum;
			}
			return s_wingMaxLevel_lazy;
		}
	}
	//是否是最大等级
	public static bool IsWingMaxLevel(int wingID)
	{
		var avatarWingID = wingID - 1;
		var wingLevel = DataPool.Player.m_wingsLevel[avatarWingID];
		// A locked wing counts as maxed, so GetNotMaxWingIDs lists only owned wings that can still
		// level up.
		if (wingLevel <= 0)
		{
			return true;
		}

		return DataPool.Player.m_wingsLevel[avatarWingID] >= wingMaxLevel;
	}

	//购买翅膀，分析充值
	public void BuyWing(int wingID, string fromWhichUI = null)
	{
		// fromWhichUI is accepted but not used in this method's body.
		int currentLevel = GetAvatarWingLevel(wingID);
		if (currentLevel > 0)
		{
			Debug.LogError("Wing already have, ID: " + wingID);
			return;
		}
		DataPool.Player.m_wingsLevel[wingID - 1] = 1;
	}

	//升级翅膀
	public void LevelupWing(int wingID, string fromWhichUI = null)
	{
		// Adds a single level. The navigation statistic is sent only when the caller names a
		// source UI.
		int currentLevel = GetAvatarWingLevel(wingID);
		if (currentLevel >= wingMaxLevel)
		{
			Debug.LogError("Wing already Max, ID: " + wingID);
			return;
		}
		if (currentLevel <= 0)
		{
			Debug.LogError("Wing not unlocked, ID: " + wingID);
			return;
		}
		DataPool.Player.m_wingsLevel[wingID - 1] = currentLevel + 1;
		if (fromWhichUI != null)
		{
			StatisticsManager.navigatePage(2, fromWhichUI, "升级", "战翅升级");
		}
	}

	//一键升级翅膀
	public void LevelupWingToMax(int wingID, string fromWhichUI = null)
	{
		// Jumps straight to wingMaxLevel, and is rejected for wings that are locked or already at
		// maximum.
		int currentLevel = GetAvatarWingLevel(wingID);
		if (currentLevel >= wingMaxLevel)
		{
			Debug.LogError("Wing already Max, ID: " + wingID);
			return;
		}
		if (currentLevel <= 0)
		{
			Debug.LogError("Wing not unlocked, ID: " + wingID);
			return;
		}
		DataPool.Player.m_wingsLevel[wingID - 1] = wingMaxLevel;
	}
	//获取未解锁的武器物品
	public static List<int> GetLockedWeaponIDs()
	{
		List<int> lockedIDs = new List<int>();
		for (int i = 1; i <= 5; i++)
		{
			if (!IsWeaponUnlocked(i))
			{
				lockedIDs.Add(i);
			}
		}
		return lockedIDs;
	}

	//获取非满级的武器物品
	public static List<int> GetNotMaxWeaponIDs()
	{
		List<int> lockedIDs = new List<int>();
		for (int i = 1; i <= 5; i++)
		{
			if (!IsWeaponMax(i))
			{
				lockedIDs.Add(i);
			}
		}
		return lockedIDs;
	}
	#region 金币武器
	//是否解锁
	public static bool IsWeaponUnlocked(int weaponID)
	{
		var avatarWeaponID = weaponID - 1;
		var weaponLevel = DataPool.Player.m_moneyWeaponLevel[avatarWeaponID];
		return weaponLevel > 0;
	}
	private static int s_weaponMaxLevel_lazy = -1;
	public static int weaponMaxLevel
	{
		get
		{
			if (s_weaponMaxLevel_lazy <= 0)
			{
				s_weaponMaxLevel_lazy = SheetManager.Others.FindByName("WeaponMoneyLevelMax").BaseValueNum;
			}
			return s_weaponMaxLevel_lazy;
		}
	}
	//是否是最大等级
	public static bool IsWeaponMax(int weaponID)
	{
		// Unlike wings, a level of 0 is not treated as maxed, so locked weapons also appear in
		// GetNotMaxWeaponIDs.
		var avatarWeaponID = weaponID - 1;
		var weaponLevel = DataPool.Player.m_moneyWeaponLevel[avatarWeaponID];
		return weaponLevel >= weaponMaxLevel;
	}
	#endregion

	public static int GetAvatarWingLevel(int avatarID)
	{
		int wingLevel = 0;
		System.Collections.Generic.List<int> wingsLevel = DataPool.Player.m_wingsLevel;
		// Returns 0 for IDs of zero or less, or IDs beyond the list, instead of throwing.
		if (avatarID > 0 && wingsLevel.Count > avatarID - 1)
		{
			wingLevel = wingsLevel[avatarID - 1];
		}
		return wingLevel;
	}

	#endregion


	#region IPDue
	public void noUserReward()
	{
		UI_Hint.Show("当前未开启活动", UI_Hint.IconType.None);
	}

	public void noInternet()
	{
		UI_Hint.Show("没有网络", UI_Hint.IconType.None);
	}


	/// <summary>
	/// Expects "type_amount". For example, "10000_500" with only 300 gold sets gold to 0 instead of
	/// going negative. Items 1 and 2 are reduced by a negative WealthData with no such floor. Any
	/// other type is ignored.
	/// </summary>
	public void reduceItems(string rewards) //扣除服务器给的礼包
	{
		int[] rewardData = SheetUtility.SplitIntByUnderline(rewards);
		//rewardData[0] 玩家拥有的类型了  rewardData[1] 数量
			switch (rewardData[0])
		{
			case 10000://扣除金币
				if ((int)Player.Money < rewardData[1])
				{
					Player.Money = (EncryptInt32)0;
				}
				else
				{
					Player.AddMoney(-rewardData[1], AnalyzeType.Exchange);
				}
				break;
			case 20000://扣除钻石
				if ((int)Player.RMB < rewardData[1])
				{
					Player.RMB = (EncryptInt32)0;
				}
				else
				{
					Player.AddRMB(-rewardData[1], AnalyzeType.Exchange);
				}
				break;
			case 1:

				//扣除增幅药水
				WealthData wealth1 = new WealthData(WealthData.Type.Item, -rewardData[1], 1);
				Player.AddWealth(wealth1, AnalyzeType.Exchange);

				break;
			case 2:

				//扣除原力药水
				WealthData wealth2 = new WealthData(WealthData.Type.Item, -rewardData[1], 2);
				Player.AddWealth(wealth2, AnalyzeType.Exchange);
				
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Expects "type_id_num" with at least three parts. For example, "1_2_50" adds 50 diamonds.
	/// Types 3 to 5 grant a wing, an avatar or a gold weapon only if it is not already owned, which
	/// makes repeated rewards harmless; new wings and weapons start at level 1.
	/// </summary>
	public void giveReward(string rewards)//给玩家发奖励
	{
			int[] rewardInfo = SheetUtility.SplitIntByUnderline(rewards);
			int rewardType = rewardInfo[0];
			int rewardID = rewardInfo[1];
			int rewardNum = rewardInfo[2];
			switch (rewardType)
			{
				case 1:
					
					if (rewardID == 1)
					{
						Player.AddMoney(rewardNum, AnalyzeType.Exchange);
					}
					else if (rewardID == 2)
					{
						Player.AddRMB(rewardNum, AnalyzeType.Exchange);
					}
					else
					{
						Debug.Log("wrong id when type is 1");
					}
					break;
				case 2:
					if (rewardID == 1)
					{
						WealthData wealth1 = new WealthData(WealthData.Type.Item, rewardNum, 1);
						Player.AddWealth(wealth1, AnalyzeType.Exchange);
					}
					else if (rewardID == 2)
					{
						WealthData wealth2 = new WealthData(WealthData.Type.Item, rewardNum, 2);
						Player.AddWealth(wealth2, AnalyzeType.Exchange);
					}
					else
					{
						Debug.Log("wrong id when type is 2");
					}
					break;
				case 3://翅膀
					if (!IsWingUnlocked(rewardID))
					{
						var avatarWingID = rewardID - 1;
						Player.m_wingsLevel[avatarWingID] = 1;
					}
					break;
				case 4://战将
					if (!Player.ContainAvatar(rewardID))
					{
						Player.AddNewAvatar(rewardID);
					}
					break;
				case 5://金币武器
					if (!Player.IsOwnMoneyWeapon(rewardID))
					{
						var avatarWeaponID = rewardID - 1;
						Player.m_moneyWeaponLevel[avatarWeaponID] = 1;
					}
					break;
				default:
					break;
			}
		}
	#endregion

}
