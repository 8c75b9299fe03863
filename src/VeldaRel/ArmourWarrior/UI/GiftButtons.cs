/*
 * Shows one of three gift-pack buttons depending on the current menu node and opens the gift-pack
 * panel when one is pressed. Awake fetches the gift panel and hides it. Start finds the avatar
 * choice window, and the first and third handlers re-parent this object under it. While a recharge
 * is running, every click is ignored. Otherwise a click logs a navigation, records the current
 * node as the source with no destination, switches to the gift panel and shows the matching pack.
 */
using UnityEngine;

namespace VeldaRel.ArmourWarrior.UI
{
    public class GiftButtons : MonoBehaviour
    {
        GiftPakegeViewModel giftpanel;

        public GameObject m_roleGiftBtn;    //大招后面的
        public GameObject m_wingGiftBtn;    //翅膀后面的
        public GameObject m_kapoGiftBtn;    //卡牌后面的

        /// <summary>
        /// Found by object name in Start; if UI_BaseRoot(Clone) is absent, the .transform access
        /// throws.
        /// </summary>
        private Transform mWindow;
        // Use this for initialization

        void Awake()
        {
            giftpanel = UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel);
            giftpanel.gameObject.SetActive(false);
        }

        void Start()
        {
            mWindow = GameObject.Find("UI_BaseRoot(Clone)").transform.FindChild("AvatarChoicePanel(Clone)");

        }
        void Update()
        {

        }

        /// <summary>
        /// All three buttons are hidden first, so at most one stays visible: the role button for
        /// the main, skill and actor menus, the kapo button for the recommend menu and the wing
        /// button for the wings menu. Any other node shows none.
        /// </summary>
        public void Refresh()
        {
            m_roleGiftBtn.SetActive(false);
            m_wingGiftBtn.SetActive(false);
            m_kapoGiftBtn.SetActive(false);

            CommonFunc.IsGiftEmpty(3);
            CommonFunc.IsGiftEmpty(4);


            if (DataPool.Instance.m_currentNode == NodeType.MainMenu)
            {
                m_roleGiftBtn.SetActive(true);
            }
            else if (DataPool.Instance.m_currentNode == NodeType.RecommendMenu)
            {
                m_kapoGiftBtn.SetActive(true);
            }
            else if (DataPool.Instance.m_currentNode == NodeType.SkillMenu)
            {
                m_roleGiftBtn.SetActive(true);
            }
            else if (DataPool.Instance.m_currentNode == NodeType.WingsMenu)
            {
                m_wingGiftBtn.SetActive(true);
            }
            else if (DataPool.Instance.m_currentNode == NodeType.ActorMenu)
            {
                m_roleGiftBtn.SetActive(true);
            }
        }

        public void OnGift1BtnClick()
        {
            if (DataPool.Instance.m_isRecharging)
            {
                return;
            }
            // This moves the button group under the avatar choice window before the gift panel
            // opens.
            this.transform.SetParent(mWindow);
            Record("超强铠甲礼包");
            PopupGiftPakegeManage.Instance.FromUI = DataPool.Instance.m_currentNode;
            PopupGiftPakegeManage.Instance.DestinationUI = NodeType.None;            
            giftpanel.View.TargetPanel = UI_Manager.PanelType.ChoiceAvatarPanel;
            UI_Manager.ChangePanel(UI_Manager.PanelType.HaoHuaLiBaoPanel, false);
            giftpanel.Show(GIFTPAKEGE.KAPO);
        }

        public void OnGift2BtnClick()
        {
            if (DataPool.Instance.m_isRecharging)
            {
                return;
            }
            Record("翅膀礼包");

            PopupGiftPakegeManage.Instance.FromUI = DataPool.Instance.m_currentNode;
            PopupGiftPakegeManage.Instance.DestinationUI = NodeType.None;
            
            UI_Manager.ChangePanel(UI_Manager.PanelType.HaoHuaLiBaoPanel, false);
            
            // Only the wings pack changes its target by node: from level selection it targets the
            // level choice panel, and from any other node the avatar choice panel.
            if (DataPool.Instance.m_currentNode == NodeType.SelectLevel)
            {
                giftpanel.View.TargetPanel = UI_Manager.PanelType.LevelChoicePanel;
            }
            else
            {
                giftpanel.View.TargetPanel = UI_Manager.PanelType.ChoiceAvatarPanel;
            }
            giftpanel.Show(GIFTPAKEGE.WING);
        }

        public void OnGift3BtnClick()
        {
            if (DataPool.Instance.m_isRecharging)
            {
                return;
            }
            this.transform.SetParent(mWindow);
            Record("角色礼包");
            PopupGiftPakegeManage.Instance.FromUI = DataPool.Instance.m_currentNode;
            PopupGiftPakegeManage.Instance.DestinationUI = NodeType.None;                   
            UI_Manager.ChangePanel(UI_Manager.PanelType.HaoHuaLiBaoPanel, false);          
            giftpanel.View.TargetPanel = UI_Manager.PanelType.ChoiceAvatarPanel;
            giftpanel.Show(GIFTPAKEGE.ROLE);
        }

        /// <summary>
        /// A navigation is logged only from the five menus named below; from any other node, such
        /// as level selection, nothing is recorded.
        /// </summary>
        void Record(string recordname)
        {
          
            if (DataPool.Instance.m_currentNode == NodeType.MainMenu)
            {
                StatisticsManager.navigatePage(1, "主界面", recordname, "从主界面到" + recordname);

            }
            else if (DataPool.Instance.m_currentNode == NodeType.ActorMenu)
            {
                StatisticsManager.navigatePage(1, "角色界面", recordname, "从角色界面到" + recordname);
            }
            else if (DataPool.Instance.m_currentNode == NodeType.SkillMenu)
            {
                StatisticsManager.navigatePage(1, "技能界面", recordname, "从技能界面到" + recordname);
            }
            else if (DataPool.Instance.m_currentNode == NodeType.WingsMenu)
            {
                StatisticsManager.navigatePage(1, "翅膀界面", recordname, "从翅膀界面到" + recordname);
            }
            else if (DataPool.Instance.m_currentNode == NodeType.RecommendMenu)
            {
                StatisticsManager.navigatePage(1, "出战界面", recordname, "从出战界面到" + recordname);
            }    
        }

    }
}
