/*
 * Decides whether a gift package pops up when the player goes from one UI to another, and holds UI
 * switch values that can be overridden at runtime. Init reads the Android channel id and sets
 * AppleChannel when that id is in the test list. It also loads the local popup rules from the
 * PopupGift sheet once. When the sheet's OpenBackControl is 0 and a network is reachable, Init
 * starts a download whose JSON refills the remote rules and sets the override fields. Each switch
 * property returns its override unless it is -1, else the sheet value. ShouldPopup rolls against
 * the remote rules first, then the local ones, and stores the winning gift id for
 * GetPopupGiftPakegeId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VeldaRel.ArmourWarrior.UI;
using System.Linq;
using LitJson;

namespace VeldaRel.ArmourWarrior
{
    public class PopupGiftPakegeManage : SingletonEx<PopupGiftPakegeManage>
    {
        /// <summary>
        /// One popup rule matched on the src/dst pair. prob is a percent chance, giftId is the
        /// package that pops, and count is how many more times the rule may fire; ShouldPopup
        /// lowers count on each hit.
        /// </summary>
        public class PopupData
        {
            public int id;//id
            public int srcUi;//当前界面
            public int dstUi;//可触发界面
            public int prob;//概率
            public int giftId;//礼包id
            public int count;//数量          
        }

        public NodeType FromUI;
        public NodeType DestinationUI;

        /// <summary>
        /// Set at the end of the first Init, so later calls skip the remote request and the reload
        /// of local rules; the channel check and OpenBackControl still run on every call.
        /// </summary>
        private bool GiftInit = false;

        /// <summary>
        /// 控制是否启用礼包界面
        /// </summary>
        private bool OpenBackControl;
        /// <summary>
        /// Blocks every popup in ShouldPopup. It also makes the setters of ButtonStyle,
        /// EnableFloatGift, EnableOnlineGift and PayButtonStyle store -1, so their getters fall
        /// back to the sheet.
        /// </summary>
        private bool AppleChannel;

        /// <summary>
        /// Rules from the downloaded JSON; AnalysisJson clears and refills them, and for a matching
        /// src/dst pair they take priority over LocalPopupDatas.
        /// </summary>
        public List<PopupData> PopupDatas = new List<PopupData>();
        /// <summary>
        /// Rules built from the PopupGift sheet in Init.
        /// </summary>
        public List<PopupData> LocalPopupDatas = new List<PopupData>();

        /// <summary>
        /// 随机到的礼包id
        /// </summary>
        private int randomId = -1;
        /// <summary>
        /// 礼包按钮样式 oringinalGiftButtonStyle
        /// </summary>
        private int originalGiftButtonStyle = -1;
        /// <summary>
        /// 是否显示悬浮礼包 floatGiftPopup
        /// </summary>
        private int floatGiftPopup = -1;
        /// <summary>
        /// 是否显示挂机礼包 onlineGiftPopup
        /// </summary>
        private int onlineGiftPopup = -1;
        /// <summary>
        /// 是否显示角色礼包 randomRole
        /// </summary>
        private int randomRole = -1;
        /// <summary>
        /// 充值界面按钮样式 oringinalBillButtonStyle
        /// </summary>
        private int oringinalBillButtonStyle = -1;
        /// <summary>
        /// 是否显示充值界面弹出 closeBillPop
        /// </summary>
        private int closeBillPop = -1;
        /// <summary>
        /// 是否显示悬浮礼包关闭按钮
        /// </summary>
        private int closeFloatGift = -1;
        /// <summary>
        /// 角色解锁等级 levelUnlock
        /// </summary>
        private int levelUnlock = -1;
        /// <summary>
        /// 是否开启金甲武士按钮 openGoldenArmour
        /// </summary>
        private int openGoldenArmour = -1;
        /// <summary>
        /// 开启一元购界面按钮 oneyuan
        /// </summary>
        private int openOneYuanGift = -1;

        /// <summary>
        /// Base address of the remote config; GetConfig appends the versioncode query before
        /// requesting it.
        /// </summary>
        private string configUrl = "http://pay.config-host.example:8479/kjys/config";
        /// <summary>
        /// Filled by GetVersionCode from the Android activity just before the request; empty until
        /// then.
        /// </summary>
        private string versionCode = string.Empty;
        /// <summary>
        /// Compared exactly against the activity's getChannelId result in Init; a match sets
        /// AppleChannel.
        /// </summary>
        private string[] testChannel = new string[] 
        {
            "1000000",
            "2000000",
            "0002160",
            "0001582",
            "0001142",
            "0002427",
            "0000699",
            "0001062"
        };

        protected PopupGiftPakegeManage()
        {
     
        }

        /// <summary>
        /// 礼包按钮样式
        /// </summary>
        public int ButtonStyle
        {
            get
            {
                // -1 means no remote override, so the sheet value is returned; any other stored
                // value wins over the sheet.
                if (originalGiftButtonStyle != -1)
                {
                    return originalGiftButtonStyle;
                }

                return SheetManager.Others.FindByName("ChangeGiftButtonWord").BaseValueNum;
            }

            set
            {
                // On the AppleChannel build the incoming value is dropped and -1 is stored, so the
                // getter keeps reading the sheet.
                if (AppleChannel)
                {
                    originalGiftButtonStyle = -1;
                }
                else
                {
                    originalGiftButtonStyle = value;
                }
            }
        }

        /// <summary>
        /// 浮空是否弹出礼包界面
        /// </summary>
        public int EnableFloatGift
        {
            get
            {
                if (floatGiftPopup != -1)
                {
                    return floatGiftPopup;
                }

                return SheetManager.Others.FindByName("FloatOpenGift").BaseValueNum;
            }

            set         
            {
                if (AppleChannel)
                {
                    floatGiftPopup = -1;
                }
                else
                {
                    floatGiftPopup = value;
                }
            }
        }

        /// <summary>
        /// 是否显示悬浮礼包关闭按钮
        /// </summary>
        public int EnableCloseFloatGift
        {
            get
            {
                if (closeFloatGift != -1)
                {
                    return closeFloatGift;
                }

                return SheetManager.Others.FindByName("CloseFloatGift").BaseValueNum;
            }

            set
            {
                // Unlike ButtonStyle, this setter ignores AppleChannel. A value of -1 falls back
                // to the sheet, and any other value overrides it.
                closeFloatGift = value;
            }
        }

        /// <summary>
        /// 是否显示充值界面弹出
        /// </summary>
        public int EnableCloseBillPop
        {
            get
            {
                if (closeBillPop != -1)
                {
                    return closeBillPop;
                }

                return SheetManager.Others.FindByName("ClosePromptInterface").BaseValueNum;
            }

            set
            {
                closeBillPop = value;
            }
        }

        /// <summary>
        /// 挂机是否弹出礼包界面
        /// </summary>
        public int EnableOnlineGift
        {
            get
            {
                if (onlineGiftPopup != -1)
                {
                    return onlineGiftPopup;
                }

                return SheetManager.Others.FindByName("OnlineOpenGift").BaseValueNum;
            }

            set
            {
                if (AppleChannel)
                {
                    onlineGiftPopup = -1;
                }
                else
                {
                    onlineGiftPopup = value;
                }
            }
        }

        /// <summary>
        /// 角色解锁
        /// </summary>
        public int EnableSelActor
        {
            get
            {
                if (randomRole != -1)
                {
                    return randomRole;
                }

                return SheetManager.Others.FindByName("SelectLockAvatar").BaseValueNum;
            }

            set
            {
                randomRole = value;
            }
        }

        /// <summary>
        /// 充值界面按钮样式
        /// </summary>
        public int PayButtonStyle
        {
            get
            {
                if (oringinalBillButtonStyle != -1)
                {
                    return oringinalBillButtonStyle;
                }

                return SheetManager.Others.FindByName("ChangePayButtonWord").BaseValueNum;
            }

            set
            {
                if (AppleChannel)
                {
                    oringinalBillButtonStyle = -1;
                }
                else
                {
                    oringinalBillButtonStyle = value;
                }
            }
        }

        public int LevelUnLock
        {
            get
            {
                if(levelUnlock != -1)
                {
                    return levelUnlock;
                }

                return SheetManager.Others.FindByName("LevelUnlock").BaseValueNum;
            }
            set
            {
                levelUnlock = value;
            }
        }

        /// <summary>
        /// 是否开启金甲武士按钮
        /// </summary>
        public int EnableGoldenArmour
        {
            get
            {
                if(openGoldenArmour != -1)
                {
                    return openGoldenArmour;
                }

                return SheetManager.Others.FindByName("OpenGoldenArmour").BaseValueNum;
            }

            set
            {
                openGoldenArmour = value;
            }
        }

        /// <summary>
        /// 开启一元购界面按钮
        /// </summary>
        public int OpenOneYuanGift
        {
            get
            {
                if(openOneYuanGift != -1)
                {
                    return openOneYuanGift;
                }

                return SheetManager.Others.FindByName("OpenButton").BaseValueNum;
            }

            set
            {
                openOneYuanGift = value;
            }
        }

        public void Init()
        {
            // JNI lookup of the current Android activity, so AppleChannel is settled before the
            // rules or the download are touched.
            using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    string channelId = jo1.Call<string>("getChannelId");
                    if(testChannel.Contains(channelId))
                    {
                        AppleChannel = true;
                    }
                }
            }

            // True only when the sheet value is 0; it is recomputed each call but only consulted
            // on the first.
            OpenBackControl = SheetManager.Others.FindByName("OpenBackControl").BaseValueNum == 0;

            if (!GiftInit)
            {
                if(OpenBackControl)
                {
                    if(Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        // The download runs as a coroutine, so the local rules below load at once
                        // and the remote values arrive later. Until then ShouldPopup uses local
                        // rules and the getters return sheet values.
                        StartCoroutine(GetConfig(configUrl));
                    }
                }

                // Cleared first so the list holds only the sheet's rows.
                LocalPopupDatas.Clear();

                SheetManager.PopupGiftRow[] popupGiftRows = SheetManager.PopupGift.GetAll();
                for (int i = 0; i < popupGiftRows.Length; i++)
                {
                    PopupData data = new PopupData();

                    // Columns are mapped by position: LoginDay becomes srcUi, ChangeMoney becomes
                    // dstUi, giftType becomes prob, ChangeMoneyType becomes giftId and SetTime
                    // becomes count, whatever the column names suggest.
                    data.id = popupGiftRows[i].PopupGiftID;
                    data.srcUi = popupGiftRows[i].LoginDay;
                    data.dstUi = popupGiftRows[i].ChangeMoney;
                    data.prob = popupGiftRows[i].giftType;
                    data.giftId = popupGiftRows[i].ChangeMoneyType;
                    data.count = popupGiftRows[i].SetTime;

                    LocalPopupDatas.Add(data);
                }

                GiftInit = true;
            }
        }

        private void Update()
        {
        }

        public void EnablePopup(bool enable)
        {
         
        }

        public int GetPopupGiftPakegeId(int srcUI, int dstUI)
        {
            // randomId is fresh only when ShouldPopup returns true; otherwise -1 is returned
            // instead of the id left by an earlier hit.
            if (ShouldPopup(srcUI, dstUI))
            {
                return randomId;
            }

            return -1;
        }

        public bool ShouldPopup(int src, int dst)
        {

            int from = src;
            int des = dst;

            bool showGift = false;

            // During the player guide or on the AppleChannel build no rule is checked and the
            // result stays false.
            if (!PlayerGuideControler.IsInGuiding() && !AppleChannel)
            {
                // Only the first remote rule with this exact pair is tried. When one exists, the
                // local rules are skipped even if its count is spent or its roll fails.
                PopupData data = PopupDatas.Find(v => v.srcUi == from && v.dstUi == des);

                if (data != null)
                {
                    // prob is a percent. With prob 30, 30/100 is 0.3, so the popup fires when
                    // Random.value is below 0.3. prob 0 never fires, and a count of 0 disables the
                    // rule.
                    if (data.count > 0 && (float)data.prob / 100 > UnityEngine.Random.value)
                    {
                        showGift = true;
                        // Lowered in memory on each hit, so a rule with count 2 fires at most
                        // twice while its list is not reloaded.
                        data.count--;
                        randomId = data.giftId;
                    }
                }
                else
                {
                    // Local rules are used only when no remote rule matches the pair.
                    PopupData localData = LocalPopupDatas.Find(v => v.srcUi == from && v.dstUi == des);
                    if (localData != null)
                    {
                        if (localData.count > 0 && (float)localData.prob / 100 > UnityEngine.Random.value)
                        {
                            showGift = true;
                            localData.count--;
                            randomId = localData.giftId;
                        }
                    }
                }
            }

            return showGift;
        }

        private void GetVersionCode()
        {
            using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    versionCode = jo1.Call<string>("getVersionCode");
                }
            }
        }

        IEnumerator GetConfig(string url)
        {
            
            // The version code is read first because it becomes the query value; version 12 gives
            // a url ending in ?versioncode=12.
            GetVersionCode();
            url = url + "?versioncode=" + versionCode;

            WWW w = new WWW(url);
            // Waits for the request to finish. On error nothing changes, so the local rules and
            // sheet values stay in effect.
            yield return w;

            if (w.error != null)
            {
                Debug.Log("服务器礼包参数获取失败, 使用本地参数 Error msg: " + w.error);
            }
            else
            {
                AnalysisJson(w.text);
            }
        }

        private void AnalysisJson(string json)
        {
            //清空礼包弹出的相关数据
            PopupDatas.Clear();

            // Every key read below must exist and hold an int. A missing or non-int value stops
            // parsing with an exception, and since PopupDatas was already cleared, only the rules
            // read before that point remain.
            JsonData data = JsonMapper.ToObject(json);

            JsonData gifts = data["gift"]["giftPop"];
            for (int i = 0; i < gifts.Count; i++)
            {
                JsonData gift = gifts[i];

                PopupData popu = new PopupData();
                popu.id = (int)gift["id"];
                popu.srcUi = (int)gift["srcUI"];
                popu.dstUi = (int)gift["dstUI"];
                popu.prob = (int)gift["prob"];
                popu.giftId = (int)gift["giftId"];
                popu.count = (int)gift["count"];

                PopupDatas.Add(popu);
            }
            // Values go through the properties, so on the AppleChannel build ButtonStyle,
            // EnableFloatGift, EnableOnlineGift and PayButtonStyle are dropped while the rest
            // apply. A server value of -1 means use the sheet.
            ButtonStyle = (int)data["gift"]["giftButtonStyle"];
            EnableFloatGift = (int)data["gift"]["floatGiftPopup"];
            EnableOnlineGift = (int)data["gift"]["onlineGiftPopup"];
            EnableCloseFloatGift = (int)data["gift"]["closeFloatGift"];
            JsonData role = data["role"];
            EnableSelActor = (int)role["randomRole"];
            JsonData bill = data["bill"];
            PayButtonStyle = (int)bill["billButtonStyle"];
            EnableCloseBillPop = (int)bill["closeBillPop"];
            JsonData level = data["level"];
            LevelUnLock = (int)level["levelUnlock"];
            // These two keys sit at the JSON root, unlike the grouped keys above.
            EnableGoldenArmour = (int)data["openGoldenArmour"];
            OpenOneYuanGift = (int)data["battleoverbuy"];
        }
    }
}
