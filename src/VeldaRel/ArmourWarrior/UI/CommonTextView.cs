/*
 * A pop-up text panel: Show moves it under the top UI root, anchors its blocking sprite there,
 * activates it and replays its slide tween, while the close button only raises an event and leaves
 * hiding to the listener.
 */
using System;
using UnityEngine;

namespace VeldaRel.ArmourWarrior.UI
{
    public class CommonTextView : MonoBehaviour
    {
        public UIButton CloseButton;
        public UILabel ContentLable;
        public UISprite Title;

        public UISprite Block;

        public event EventHandler ClickCloseButtonEvent;
    
        private TweenPosition _tweenPos;

        private void Awake()
        {
            _tweenPos = this.GetComponent<TweenPosition>();
        }

        private void OnEnable()
        {
            // Added here and removed in OnDisable, so repeated show and hide cycles never stack
            // duplicate click handlers.
            EventDelegate.Add(CloseButton.onClick, OnClickeCloseButton);
        }

        private void OnDisable()
        {
            EventDelegate.Remove(CloseButton.onClick, OnClickeCloseButton);
        }

        public void Show()
        {
            UI_Manager.AddToTopRoot(this.transform);
            // Runs after reparenting so Block anchors to the new parent.
            Block.SetAnchor(transform.parent);
            this.gameObject.SetActive(true);
            _tweenPos.enabled = true;
            // Restarts the tween from its start on every Show.
            _tweenPos.ResetToBeginning();
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }


        private void OnClickeCloseButton()
        {
            if (this.ClickCloseButtonEvent != null)
            {
                this.ClickCloseButtonEvent(this, new EventArgs());
            }
        }
    }
}
