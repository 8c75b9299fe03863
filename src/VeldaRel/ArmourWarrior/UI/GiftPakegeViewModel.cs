/*
 * Connects a gift package view to its model and to the DataPool purchase flow. Show with a valid
 * package type saves the current node in the static FromNode, switches the pool to GiftView, and
 * fills the view with the package's currency and the manager's button style. Hide restores that
 * node and raises HidePanelEvent. While the panel is enabled, the view's buy event starts a
 * purchase of the selected package's id. The pool's success event notifies PreBuyGiftSucceeded
 * listeners, hides the panel, logs the purchase, applies it and switches to the view's target
 * panel.
 */
using UnityEngine;
using VeldaRel;
using System;

namespace VeldaRel.ArmourWarrior.UI
{
    public class GiftPakegeViewModel : UI_BasePanel
    {
        public static NodeType FromNode;
        public static GIFTPAKEGE RecordGiftPakegeType;
        /// <summary>
        /// Set true after a successful purchase changes panels.
        /// </summary>
        public static bool m_isPopupPanel = false;

        public GiftPakegeView View;
        public GiftPakegeModel Model;

        private Action<GIFTPAKEGE> m_onBuyGiftSucceed;

        private EventHandler _hidePanelEvent;

        public GiftPakegeViewModel()
        {
        }

        public event Action<GIFTPAKEGE> PreBuyGiftSucceeded
        {
            add { m_onBuyGiftSucceed += value; }
            remove { m_onBuyGiftSucceed -= value; }
        }

        public event EventHandler HidePanelEvent
        {
            add { _hidePanelEvent += value; }
            remove { _hidePanelEvent -= value; }
        }

        private void Awake()
        {
            View.ViewModel = this;
        }

        void OnEnable()
        {
            // Subscribed on enable and removed on disable, so a hidden panel reacts to no buy or
            // success events; OnDisable skips the pool when its instance is null.
            View.BuyGiftPakegeEvent += OnBuyGiftPakege;
            SingletonBehaviour<DataPool>.Instance.BuyGiftSucceededEvent += OnBuyGiftSucceeded;
        }

        void OnDisable()
        {
            View.BuyGiftPakegeEvent -= OnBuyGiftPakege;
            if (SingletonBehaviour<DataPool>.Instance != null)
            {
                SingletonBehaviour<DataPool>.Instance.BuyGiftSucceededEvent -= OnBuyGiftSucceeded;
            }
        }

        void OnDestroy()
        {
            Model = null;
        }

        public void Show(GIFTPAKEGE giftPakegeType)
        {
            // INVALID, which GetPakegeType returns for an unknown id, makes Show do nothing and
            // leaves the current node unchanged.
            if(giftPakegeType != GIFTPAKEGE.INVALID)
            {
                FromNode = SingletonBehaviour<DataPool>.Instance.m_currentNode;
                SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.GiftView;
                RecordGiftPakegeType = giftPakegeType;
                // The enum value doubles as the index into pakegeIds.
                View.SetCurrency(Model.GetCurrency(Model.pakegeIds[(int)giftPakegeType]));
                View.SetButtonType(SingletonEx<PopupGiftPakegeManage>.Instance.ButtonStyle);
                View.ShowPakege(giftPakegeType);
            }
        }

        public void Show(int giftPagekeId)
        {
            GIFTPAKEGE giftType = GetPakegeType(giftPagekeId);
            Show(giftType);
        }

        public override void Show()
        {
         
        }

        public override void Hide()
        {
            // Restores the node saved by the last valid Show; FromNode is static and so is shared
            // by every instance.
            SingletonBehaviour<DataPool>.Instance.m_currentNode = FromNode;

            View.Hide();

            if (_hidePanelEvent != null)
            {
                _hidePanelEvent(this, new EventArgs());
            }
        }

        public override void Refresh()
        {
         
        }

        public int GetPakegeId(GIFTPAKEGE index)
        {
            return Model.pakegeIds[(int)index];
        }

        public GIFTPAKEGE GetPakegeType(int id)
        {
            // Linear search: the first index whose id matches is cast to the enum, so an id found
            // at index 2 gives (GIFTPAKEGE)2.
            for (int i = 0; i < Model.pakegeIds.Length; i++)
            {
                if(Model.pakegeIds[i] == id)
                {
                    return ((GIFTPAKEGE)i);
                }
            }

            return GIFTPAKEGE.INVALID;
        }

        private void OnBuyGiftPakege(object sender, EventArgs e)
        {
            int giftId = Model.pakegeIds[(int)View.CurrentGiftPakege];
            CommonFunc.BuyGiftByID(giftId);
        }

        public void OnBuyGiftSucceeded(int giftId)
        {
            if(m_onBuyGiftSucceed != null)
            {
                // Listeners get the view's current package before Hide runs and before the
                // purchase is applied.
                m_onBuyGiftSucceed(View.CurrentGiftPakege);
            }

            Hide();

            var activityRow = SheetManager.Activity.FindByID(giftId);
            StatisticsManager.navigatePage(2, "礼包界面", "立即购买", "购买礼包: " + activityRow.Activityname);

            CommonFunc.BuyGiftSucceed(giftId);

            UI_Manager.ChangePanel(View.TargetPanel, false);
            m_isPopupPanel = true;
        }
    }
}
