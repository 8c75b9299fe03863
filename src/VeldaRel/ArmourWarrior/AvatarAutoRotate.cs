/*
 * Sets up the choice panel's avatar rotation tween between the from and to Y angles, and switches
 * control of the rotation between dragging and the tween as the panel changes views. Awake finds
 * the panel and its UI_AvatarDragging. OnEnable configures the tween and subscribes to the panel's
 * view events, and OnDisable unsubscribes.
 */
using System;
using UnityEngine;

namespace VeldaRel.ArmourWarrior
{
    /// <summary>
    /// 角色划动
    /// </summary>
    public class AvatarAutoRotate : MonoBehaviour
    {
        public float from;      // 起始角度
        public float to;        // 到达角度

        private UI_AvatarDragging m_avatarDragging;
        private TweenRotation m_tweenRotation;

        private UI_AvatarChoicePanel m_avatarChoicePanel;

        private void Awake()
        {
            // The panel is looked up only if it is active at Awake; otherwise nothing is found,
            // and OnEnable sets nothing up.
            if (UI_Manager.IsPanelActive(UI_Manager.PanelType.ChoiceAvatarPanel))
            {
                // 获取界面
                m_avatarChoicePanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);

                if (m_avatarChoicePanel)
                {
                    m_avatarDragging = m_avatarChoicePanel.GetComponentInChildren<UI_AvatarDragging>();
                }
            }
        }

        private void OnEnable()
        {
            if (m_avatarDragging)
            {
                m_tweenRotation = m_avatarDragging.GetComponent<TweenRotation>();
                m_tweenRotation.from = new Vector3(0, from, 0);
                m_tweenRotation.to = new Vector3(0, to, 0);
                // The tween is left disabled so it does not run until Play is called.
                m_tweenRotation.enabled = false;

                m_avatarDragging.AutoRotateAngle = m_tweenRotation.from.y;

                // These pair with the unsubscriptions in OnDisable, so each enable adds just one
                // handler for each event.
                m_avatarChoicePanel.EnterRecommendViewEvent += OnEnterRecommendView;
                m_avatarChoicePanel.ReturnMainViewEvent += OnReturnMainView;
            }
        }

        private void OnDisable()
        {
            if (m_avatarChoicePanel)
            {
                m_avatarChoicePanel.EnterRecommendViewEvent -= OnEnterRecommendView;
                m_avatarChoicePanel.ReturnMainViewEvent -= OnReturnMainView;
            }
        }

        public void Play()
        {
            m_tweenRotation.PlayForward();
        }

        public void PlayReverse()
        {
            // Snaps the tween back to its start instead of playing it backwards.
            m_tweenRotation.ResetToBeginning();
        }

        /// <summary>
        /// 切换画面时禁止拖拽
        /// </summary>
        private void OnEnterRecommendView(object _sender, EventArgs _args)
        {
            m_avatarDragging.enabled = false;
            m_avatarDragging.ForceControl = true;
        }

        private void OnReturnMainView(object _sender, EventArgs _args)
        {
            PlayReverse();
            m_avatarDragging.enabled = true;
            m_avatarDragging.ForceControl = false;
            // Dragging resumes from the tween's start angle, which matches the reset above.
            m_avatarDragging.CurrentAngle = m_tweenRotation.from.y;
            m_tweenRotation.enabled = false;
        }
    }
}
