/*
 * Drives the step-by-step tutorial from the Tutorial sheet and keeps the current step in
 * DataPool.Player.m_step. InitTutorial rolls a saved step back to a starting point, and
 * UpdateTutorial lays out the overlay for the current step's row. A tap on the trigger runs any
 * callback registered with AddStep for that step, then calls GoNext, which advances according to
 * the row's NextStepDelay. The overlay is built the first time m_tutorialTransform is read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : SingletonBehaviour<TutorialManager>
{
    public const int END_STEP = 29;

    //------------------------------
    // property

    [Header("Property")]
    public GameObject m_tutorialPrefab;

    // instance
    private UI_GuideTalking m_guideTalking;
    private UI_GuideHand m_guideHand;
    private Transform m_tutorialRoot;
    private UITexture m_mask;
    private UIWidget m_trigger;

    //================================
    // static

    /// <summary>
    /// step : callback
    /// </summary>
    private Dictionary<int, UnityEngine.Events.UnityAction> m_actionDict = new Dictionary<int, UnityEngine.Events.UnityAction>();
    /// <summary>
    /// The callback table lives on the scene instance, so static callers reach it through Instance.
    /// </summary>
    private static Dictionary<int, UnityEngine.Events.UnityAction> m_actionDictionary
    {
        get
        {
            return SingletonBehaviour<TutorialManager>.Instance.m_actionDict;
        }
    }

    public static int m_step
    {
        get
        {
            return DataPool.Player.m_step;
        }
        set
        {
            // Every assignment, including ++ and --, sends a statistics event named after the new
            // step.
            DataPool.Player.m_step = value;
            StatisticsManager.onEvent("Turotial_" + DataPool.Player.m_step);
        }
    }

    public static bool isCompleted
    {
        get
        {
            // Steps run up to END_STEP, so step 30 and above count as finished.
            return m_step > END_STEP;
        }
    }

    public static void AddStep(int _step, UnityEngine.Events.UnityAction c)
    {
        // Registering the same step again replaces its callback.
        if (m_actionDictionary.ContainsKey(_step))
        {
            m_actionDictionary.Remove(_step);
        }

        m_actionDictionary.Add(_step, c);
    }

    public enum Type
    {
        /// <summary>
        /// 使用右方提示
        /// </summary>
        Click = 0,
        /// <summary>
        /// 使用左方教练
        /// </summary>
        Talk = 1
    }

    public enum GoType
    {
        NextAndUpdate = 0,
        NextOnly,
        NextAndRelease,
    }

    //================================

    public Transform m_tutorialTransform
    {
        get
        {
            // On first read this instantiates the prefab, finds its Mask and Trigger children and
            // adds the guide hand. It also wires the trigger's click to OnTriggerClick and leaves
            // the root inactive until UpdateTutorial shows it.
            if (null == m_tutorialRoot)
            {
                // root
                m_tutorialRoot = (Instantiate(m_tutorialPrefab) as GameObject).transform;
                UI_Manager.AddToBaseRoot(m_tutorialRoot);

                // tutorial
                m_guideTalking = m_tutorialRoot.GetComponentInChildren<UI_GuideTalking>();
                m_mask = m_tutorialRoot.FindChild("Mask").GetComponent<UITexture>();
                m_trigger = m_tutorialRoot.FindChild("Trigger").GetComponent<UIWidget>();
                // hand
                GameObject guide_hand = Instantiate(SingletonBehaviour<UI_Manager>.Instance.guide_hand) as GameObject;
                UI_Manager.AddTo(guide_hand.transform, m_tutorialRoot);
                m_guideHand = guide_hand.GetComponent<UI_GuideHand>();

                // trigger recv event
                EventDelegate eventDelegate = new EventDelegate(OnTriggerClick);
                EventDelegate.Add(m_trigger.gameObject.AddComponent<UIEventTrigger>().onClick, eventDelegate);

                m_tutorialRoot.gameObject.SetActive(false);
            }

            return m_tutorialRoot;
        }
    }

    /// <summary>
    /// 初始化新手引导
    /// </summary>
    public void InitTutorial()
    {
        if (isCompleted)
        {
            return;
        }

        // 关卡1-5需要中断新手教学
        if (m_step == 5 && DataPool.Player.GetMaxPassedFoePointID(1) < 101)
        {
            // Step 5 goes back to step 4 while foe point 101 has not been passed.
            m_step--;
        }
        if (m_step == 8 || m_step == 9 || m_step == 10)
        {
            // Steps 8 to 10 restart from step 7's group until foe point 102 has been passed.
            if (DataPool.Player.GetMaxPassedFoePointID(1) < 102)
            {
                m_step = 7;
                RestoreToHead();
            }
        }

        if (m_step > 0)
        {
            // Any saved step above 0 restarts at its group's first step, then jumps to that row's
            // PreStep when it is non-zero.
            RestoreToHead();

            SheetManager.TutorialRow _startTutorialRow = SheetManager.Tutorial.FindByStep(m_step);
            if (_startTutorialRow.PreStep != 0)
            {
                m_step = _startTutorialRow.PreStep;
            }
        }
    }

    /// <summary>
    /// 回退到本组起点
    /// </summary>
    public void RestoreToHead()
    {
        SheetManager.TutorialRow r = SheetManager.Tutorial.FindByStep(m_step);
        // Uses the first row that FindByGroup returns as the start of the group.
        m_step = SheetManager.Tutorial.FindByGroup(r.Group)[0].Step;
    }

    private void OnTriggerClick()
    {
        // trigger on click call back
        if (m_actionDictionary.ContainsKey(m_step))
        {
            // The callback runs before the step advances, so it sees the step that was tapped.
            m_actionDictionary[m_step]();
        }

        //goto next step
        GoNext();
    }

    /// <summary>
    /// jump to next according to tutorial row attribute nexttype
    /// 根据表述nexttype跳转
    /// </summary>
    public void GoNext()
    {
        // A NextStepDelay outside 0 to 2 matches no case and leaves the step unchanged.
        GoType _type = (GoType)(SheetManager.Tutorial.FindByStep(m_step).NextStepDelay);
        switch (_type)
        {
            case GoType.NextAndUpdate:
                m_step++;
                UpdateTutorial();
                break;
            // NextOnly advances silently; the overlay keeps showing the old step until
            // UpdateTutorial is called.
            case GoType.NextOnly:
                m_step++;
                break;
            case GoType.NextAndRelease:
                m_step++;
                m_tutorialTransform.gameObject.SetActive(false);
                break;
        }
    }

    public void UpdateTutorial()
    {
        if (m_step > END_STEP)
        {
            return;
        }

        m_tutorialTransform.gameObject.SetActive(true);

        // current row step
        SheetManager.TutorialRow _row = SheetManager.Tutorial.FindByStep(m_step);

        // Type
        Type currentType = (Type)_row.TutorialType;

        // init param
        Vector2 offset, scale;

        switch (currentType)
        {
            // The trigger covers only the highlight rectangle, so only taps there advance; the
            // hand points at that spot and the mask is on.
            case Type.Click:
                offset = new Vector2(_row.highlightX, _row.highlightY);
                scale = new Vector2(_row.Width, _row.Height);

                // UI_Hand
                m_guideHand.gameObject.SetActive(true);
                m_guideHand.transform.localPosition = offset;
                m_guideHand.AdaptiveRotation();
                // mask
                m_mask.enabled = true;

                break;

            // The trigger spans the whole manual UI root size around the centre, so a tap anywhere
            // advances; the hand and the mask are hidden.
            case Type.Talk:
                m_guideTalking.Set(_row.Des);

                offset = Vector2.zero;
                scale = new Vector2(UI_Manager.BaseUIRoot.manualWidth, UI_Manager.BaseUIRoot.manualHeight);

                // UI_Hand
                m_guideHand.gameObject.SetActive(false);
                // mask
                m_mask.enabled = false;

                break;

            default:
                // An unknown type gives a zero-size trigger.
                offset = scale = Vector2.zero;
                break;
        }

        // UItexture
        //*********
        //   mask
        //*********
        m_trigger.transform.localPosition = offset;
        m_trigger.width = (int)scale.x;
        m_trigger.height = (int)scale.y;

        // if shader parameter changed, you must enable component to apply
        // 如果shader参数改变，必须刷新组件
        if (m_mask.enabled)
        {
            // circle only
            m_mask.material.SetVector("_Position", new Vector4(offset.x, offset.y, 0, 140));

            // refresh component
            m_mask.enabled = false;
            m_mask.enabled = true;
        }
    }

    /// <summary>
    /// skip tutorial to step. friendly for debug.
    /// 跳转到目的步
    /// </summary>
    /// <param name="_step"></param>
    public void GoToAndPlay(int _step)
    {
        // This goes through the m_step setter, so a statistics event is sent as well.
        m_step = _step;
        UpdateTutorial();
    }
}
