/*
 * Drives a pop-up gift package panel. ShowPakege clears every package root, activates the view on
 * the top UI root and enables the root matching the requested type. When CommonFunc.IsGiftEmpty
 * returns nonzero for that type's index, it swaps the buy button for the yiGouMai object. Buy
 * clicks are forwarded as BuyGiftPakegeEvent, subscribed only while the object is enabled.
 * CurrentGiftPakege records the shown type so OnReturnClick can undo the wing-specific changes
 * before it hides through ViewModel or switches to TargetPanel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VeldaRel.ArmourWarrior.UI
{
    //---------------------------------------------------
    public class GiftPakegeView : MonoBehaviour 
    {
        public GameObject RolePakege;
        public GameObject WingPakege;
        public GameObject KapoPakege;
        public GameObject OnePakage;
        public UIButton Buy;
        public UILabel Currency;
        public GiftPakegeViewModel ViewModel;
        public int[] soundIds;

        public UI_Manager.PanelType TargetPanel;
        public GIFTPAKEGE CurrentGiftPakege;
        public GameObject wholeBuyBtn;
        public GameObject yiGouMai;


        public event System.EventHandler BuyGiftPakegeEvent;
    
        //---------------------------------------------------
        void OnEnable()
        {
            // Resetting on enable keeps a type from an earlier showing from carrying over before
            // ShowPakege sets it again.
            CurrentGiftPakege =  GIFTPAKEGE.INVALID;
            // Paired with the Remove in OnDisable, so repeated enable and disable cycles never
            // stack duplicate click handlers.
            EventDelegate.Add(Buy.onClick, OnBuyClicked);
        }
    
        //---------------------------------------------------
        void OnDisable()
        {
            EventDelegate.Remove(Buy.onClick, OnBuyClicked);
        }
    

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            HidePakege();
            gameObject.SetActive(false);
        }

        public void ShowPakege(GIFTPAKEGE type)
        {
            // HidePakege runs first so only one package root stays active; it also resets
            // CurrentGiftPakege, which is set again at the end of this method.
            HidePakege();
            Show();

            UI_Manager.AddToTopRoot(transform);
            transform.localPosition = new Vector3(0,0,-100);

            // Starts from the purchasable state, which ShowYiGouMai overrides below; the
            // visibility of the Currency label is left to SetButtonType.
            yiGouMai.SetActive(false);
            wholeBuyBtn.SetActive(true);
            // All four checks run whatever the type is, but each case reads only its own result.
            int rex = CommonFunc.IsGiftEmpty(3);
            int wing = CommonFunc.IsGiftEmpty(4);
            int tsm = CommonFunc.IsGiftEmpty(5);
            int xz = CommonFunc.IsGiftEmpty(6);
            switch (type)
            {
                case GIFTPAKEGE.ROLE:
                    RolePakege.SetActive(true);
                    if (rex != 0)
                    {
                        ShowYiGouMai();
                    }
                    break;
                case GIFTPAKEGE.WING:
                    WingPakege.SetActive(true);
                    if (wing != 0)
                    {
                        ShowYiGouMai();
                    }
                    else
                    {
                        // This runs only for an unbought wing package: the bottom wealth panel is
                        // hidden and the light effect starts, and OnReturnClick reverses both
                        // while CurrentGiftPakege is WING.
                        UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
                        WingPakege.transform.FindChild("AvatarNodes").GetComponent<WingsGiftController>().ExeLightShadow();
                    }
                    break;
                case GIFTPAKEGE.KAPO:
                    KapoPakege.SetActive(true);
                    if (tsm != 0)
                    {
                        ShowYiGouMai();
                    }
                    break;
                case GIFTPAKEGE.ONE:
                    OnePakage.SetActive(true);
                    if (xz != 0)
                    {
                        ShowYiGouMai();
                    }
                    break;
            }
            // soundIds is indexed by the enum's integer value, so it must be long enough for the
            // ROLE, WING and KAPO values; ONE plays no voice.
            if (type != GIFTPAKEGE.ONE)
            {
                AudioManager.PlayAvatarVoice(soundIds[(int)type]);
            }
            CurrentGiftPakege = type;
        }

        void ShowYiGouMai()
        {
            Currency.gameObject.SetActive(false);
            wholeBuyBtn.SetActive(false);
            yiGouMai.SetActive(true);
        }

        public void HidePakege()
        {
   
            RolePakege.SetActive(false);
    
            WingPakege.SetActive(false);
     
            KapoPakege.SetActive(false);
            OnePakage.SetActive(false);
            CurrentGiftPakege = GIFTPAKEGE.INVALID;
        }

        public void SetCurrency(int num)
        {
            // Checks the static RecordGiftPakegeType on the view model, not CurrentGiftPakege; for
            // ONE the num argument is ignored, otherwise num 6 gives "6元".
            if (GiftPakegeViewModel.RecordGiftPakegeType == GIFTPAKEGE.ONE)
            {
                Currency.text = "0.1元";
            }
            else 
            {
                Currency.text = num + "元";
            }
        }
        public void SetButtonType(int type)
        {
            // Types 0 and 1 differ only in sprite name; any other value enlarges the collider to
            // 1300 by 2000 and hides the price.
            if (type == 0)
            {
                Buy.transform.GetComponent<UISprite>().spriteName = "SpecialButton1_04";
                Buy.transform.GetComponent<BoxCollider>().size = new Vector3(272,80,0);
                Currency.gameObject.SetActive(true);
            }
            else if (type == 1)
            {
                Buy.transform.GetComponent<UISprite>().spriteName = "SpecialButton1_05";
                Buy.transform.GetComponent<BoxCollider>().size = new Vector3(272, 80, 0);
                Currency.gameObject.SetActive(true);
            }
            else
            {
                Buy.transform.GetComponent<UISprite>().spriteName = "SpecialButton1_05";
                Buy.transform.GetComponent<BoxCollider>().size = new Vector3(1300, 2000, 0);
                Currency.gameObject.SetActive(false);
            }
        }
        //---------------------------------------------------
        void OnBuyClicked()
        {
            // Nothing may be subscribed, so the event is raised only when it has a handler.
            if (BuyGiftPakegeEvent != null)
            {
                BuyGiftPakegeEvent(this, new System.EventArgs());
            }
        }

        //--------------------------------------------
        public void OnReturnClick()
        {
          
            // Undoes the wing-only changes made in ShowPakege before any panel change.
            if(CurrentGiftPakege == GIFTPAKEGE.WING)
            {
                WingPakege.transform.FindChild("AvatarNodes").GetComponent<WingsGiftController>().Reset();
                UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
            }
            // The LevelChoicePanel target is handled before the recharging check, so it hides and
            // switches even while DataPool reports recharging.
            if (TargetPanel == UI_Manager.PanelType.LevelChoicePanel)
            {
                ViewModel.Hide();
                UI_Manager.ChangePanel(TargetPanel, false);
            }
            else if (SingletonBehaviour<DataPool>.Instance.m_isRecharging)
            {
                // While recharging, the view stays open, though any wing reset above has already
                // run.
                return;
            }
            else {
                // None means there is no panel to return to, so only the view model hides the
                // view.
                if(TargetPanel == UI_Manager.PanelType.None)
                {
                    ViewModel.Hide();
                }
                else
                {
                    UI_Manager.ChangePanel(TargetPanel, false);
                }
            }
        }
    
    }
}
