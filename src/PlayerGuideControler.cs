/*
 * Decides which tutorial step applies and shows the guide overlay, all through static methods
 * backed by one scene instance. Progress is a collection of step ids in
 * DataPool.Player.m_passPlayerGuideSteps: DoneGuideStep adds to it, and IsStepDone reads it, first
 * recording STEP_2 or STEP_3 if their levels are passed. The check methods pick a step from the
 * passed-level count and bossType. ShowGuidePanle stores a callback and a sound id, builds the
 * panel once and shows it after the current frame. ClickCallBack then advances the step 1
 * sub-step, runs the callback and plays the sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerGuideControler : MonoBehaviour {
    public bool IsOpenGuide = true;
    public GameObject pre_guide;
    /// <summary>
    /// Set from outside; the checks compare it with 102, 103 and 104.
    /// </summary>
    public static int bossType;
    /// <summary>
    /// Built on the first ShowGuidePanle and reused afterwards.
    /// </summary>
    static Guide guide = null;
    static PlayerGuideControler m_instance;

    /// <summary>
    /// Sub-step of step 1: NONE, STEP_1_1, STEP_1_2 or STEP_1_3. CheckUIGuideStep starts it, and
    /// ClickCallBack and SkipUIStep advance it.
    /// </summary>
    static eGuideStep _step;
    /// <summary>
    /// Callback and sound id of the guide currently shown; ClickCallBack uses both. An effectId of
    /// -1 means no sound.
    /// </summary>
    static UnityEngine.Events.UnityAction cb;
    static int effectId;

    /// <summary>
    /// IsInGuiding, the check methods, ShowGuidePanle and CreatGuidePanle all dereference
    /// m_instance, so they need Awake to have run first.
    /// </summary>
    void Awake()
    {
        m_instance = this;
        _step = eGuideStep.NONE;
    }

    /// <summary>
    /// 设置是否开启引导
    /// </summary>
    /// <param name="isOpenGuide"></param>
    public static void SetIsOpenGuide(bool isOpenGuide)
    {
        if (m_instance != null)
        {
            m_instance.IsOpenGuide = isOpenGuide;
        }
    }

    /// <summary>
    /// 战斗界面切换角色操作
    /// </summary>
    public static void BattleSwitchAvatar()
    {
        // Records steps 1 and 2 as done in one go.
        DoneGuideStep(eGuideStep.STEP_1);
        DoneGuideStep(eGuideStep.STEP_2);
    }

    public static bool IsInGuiding()
    {
        if (m_instance.IsOpenGuide == false)
        {
            return false;
        }

        // Guiding holds only after exactly one passed level, or three with boss type 104, and only
        // until Step_5 is recorded.
        if (DataPool.Player.m_passedLevels.Count == 1 || (bossType == 104 && DataPool.Player.m_passedLevels.Count == 3))
        {
            if (!IsStepDone(eGuideStep.Step_5))
            {
                return true;
            }  
            else
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// 拾取翅膀
    /// </summary>
    /// <param name="id"></param>
    public static void BattlePickupWing(int id)
    {
        // Wing ids are 1-based, so id 1 uses index 0. For an unowned wing the default level is set
        // only while the avatar list refreshes, then reset to 0, so the refresh sees the default
        // while the stored level ends at 0.
        if (DataPool.Player.m_wingsLevel[id - 1] == 0)
        {
            DataPool.Player.m_wingsLevel[id - 1] = DataPool.DEFAULT_WING_LEVEL;
            Singleton<PlayerPropertyUpdate>.Instance.RefreshAvatarList(BattleManager.CombatType.DrameCombat);

            DataPool.Player.m_wingsLevel[id - 1] = 0;
        }
        // playCGfin is set to 1 at the same index whether or not the wing was owned.
        DataPool.Player.playCGfin[id - 1] = 1;
    }

    /// <summary>
    /// 关卡引导进行状态
    /// </summary>
    /// <returns></returns>
    public static eGuideStep CheckCurrentLevelGuideStep()
    {
        if (m_instance.IsOpenGuide ==false)
        {
            return eGuideStep.NONE;
        }
        // Boss type 102 asks for step 2 and 103 for step 3. IsStepDone may record these as done
        // once levels 102 or 103 are passed.
        if (bossType == 102 && !IsStepDone(eGuideStep.STEP_2))
        {
            return eGuideStep.STEP_2;
        }
        else if (bossType == 103 && !IsStepDone(eGuideStep.STEP_3))
        {
            return eGuideStep.STEP_3;
        }
        return eGuideStep.NONE;
    }

    /// <summary>
    /// 当执行了战斗外的操作，检查可执行的引导步骤
    /// </summary>
    /// <returns></returns>
    public static eGuideStep CheckUIGuideStep()
    {
        // Calling this is not read-only: some branches record skipped steps (7, 9 or 10) before
        // returning the next one.
        if (m_instance.IsOpenGuide == false)
        {
            return eGuideStep.NONE;
        }

        // Step 1 applies only when the single passed level has id 101. The first call starts at
        // STEP_1_1, and later calls return whichever sub-step the clicks have reached.
        if (DataPool.Player.m_passedLevels.Count == 1 && DataPool.Player.m_passedLevels[0].m_id == 101 && !IsStepDone(eGuideStep.STEP_1))
        {
            if (_step == eGuideStep.NONE)
            {
                _step = eGuideStep.STEP_1_1;
            }
            return _step;
        }
        else if (bossType == 103 && (DataPool.Player.m_passedLevels.Count <= 3) && !IsStepDone(eGuideStep.STEP_4))
        {
            // Step 4 holds for boss 103 while at most three levels are passed.
            return eGuideStep.STEP_4;
        }
        else if (bossType == 104 && (DataPool.Player.m_passedLevels.Count == 3) && !IsStepDone(eGuideStep.Step_5))
        {
            // Step 5 needs boss 104 and exactly three passed levels, the same case IsInGuiding
            // counts as guiding.
            return eGuideStep.Step_5;
        }

        else if (DataPool.Player.m_passedLevels.Count == 2)
        {
            // With two passed levels, boss 102 gets step 7. Any other boss records step 7 unseen
            // and goes straight to step 8, e.g. boss 101 with two levels returns STEP_8. Once step
            // 7 is done, step 8 is returned until it is done.
            if (!IsStepDone(eGuideStep.STEP_7))
            {
                if (bossType == 102)
                {
                    return eGuideStep.STEP_7;
                }else if(!IsStepDone(eGuideStep.STEP_8))
                {
                    DoneGuideStep(eGuideStep.STEP_7);
                    return eGuideStep.STEP_8;
                }
            }
            else if (!IsStepDone(eGuideStep.STEP_8))
            {
                return eGuideStep.STEP_8;
            }
        }

        if (DataPool.Player.m_passedLevels.Count == 2 && IsStepDone(eGuideStep.STEP_7) && (!IsStepDone(eGuideStep.STEP_8)))
        {
            return eGuideStep.STEP_8;
        }


        else if (DataPool.Player.m_passedLevels.Count == 4 && bossType == 104 && (!IsStepDone(eGuideStep.STEP_10)))
        {
            // With four passed levels and boss 104, step 9 is recorded if missing and step 10 is
            // returned until done.
            if(!IsStepDone(eGuideStep.STEP_9))
            {
                DoneGuideStep(eGuideStep.STEP_9);
            }
            return eGuideStep.STEP_10;
        }
        else if (DataPool.Player.m_passedLevels.Count == 4 && (!IsStepDone(eGuideStep.STEP_11)))
        {
            // Other four-level cases, including boss 104 once step 10 is done, record step 10 if
            // missing and return step 11.
            if (!IsStepDone(eGuideStep.STEP_10))
            {
                DoneGuideStep(eGuideStep.STEP_10);
            }
            return eGuideStep.STEP_11;
        }
        else if (DataPool.Player.m_passedLevels.Count == 4 && (IsStepDone(eGuideStep.STEP_11)) && (!IsStepDone(eGuideStep.STEP_12)))
        {
            // Step 12 follows once step 11 is recorded.
            return eGuideStep.STEP_12;
        }
        else if (DataPool.Player.m_passedLevels.Count == 2 && IsStepDone(eGuideStep.STEP_8) && (!IsStepDone(eGuideStep.STEP_9)))
        {
            // Two passed levels with step 8 done lead to step 9.
            return eGuideStep.STEP_9;
        }
        return eGuideStep.NONE;
    }

    public static void UIGuideStepDone(eGuideStep step)
    {
        DoneGuideStep(step);
    }

    public static void ShowGuidePanle(UISprite sprite, UnityEngine.Events.UnityAction _cb, bool isTalking, int _effectId = -1)
    {
        // Only one callback and sound id are kept; a second call before the click replaces the
        // first.
        cb = _cb;
        effectId = _effectId;

        if (guide == null)
        {
            guide = CreatGuidePanle();
        }

        // Showing is deferred by a coroutine on the scene instance, since this method is static.
        m_instance.StartCoroutine(m_instance.WaitingShowGuid(sprite, isTalking));
    }


    IEnumerator WaitingShowGuid(UISprite sprite, bool isTalking)
    {
        // The guide is pointed at the sprite only after the current frame has rendered.
        yield return new WaitForEndOfFrame();
        PlayerGuideControler.guide.ShowGuide(sprite, PlayerGuideControler.ClickCallBack);
        // Set while a guide waits for its click; ClickCallBack clears it.
        AndroidBackButtonClick.activeF = true;
        if (isTalking)
        {
            PlayerGuideControler.guide.ShowTalkingPanel();
        }
        else
        {
            PlayerGuideControler.guide.HideTalkingPanel();
        }
    }

    public static void ShowTalkingPanel()
    {
        guide.ShowTalkingPanel();
    }

    /// <summary>
    /// 跳过步骤
    /// </summary>
    /// <param name="step"></param>
    public static void SkipUIStep(eGuideStep step)
    {
        // Moves the step 1 sub-step on as a click does (1_1 to 1_2 to 1_3 to NONE), but runs no
        // callback and plays no sound.
        if (_step == eGuideStep.STEP_1_3)
        {
            _step = eGuideStep.NONE;
        }
        else if (_step == eGuideStep.STEP_1_1)
        {
            _step = eGuideStep.STEP_1_2;
        }
        else if (_step == eGuideStep.STEP_1_2)
        {
            _step = eGuideStep.STEP_1_3;
        }
    }

    static void ClickCallBack()
    {
        AndroidBackButtonClick.activeF = false;
        // The sub-step advances before cb runs, so the callback sees the next sub-step. After 1_3
        // it returns to NONE, and CheckUIGuideStep starts again at STEP_1_1 unless STEP_1 has been
        // recorded by then.
        if (_step == eGuideStep.STEP_1_3)
        {
            _step = eGuideStep.NONE;
        }
        else if (_step == eGuideStep.STEP_1_1)
        {
            _step = eGuideStep.STEP_1_2;
        }
        else if (_step == eGuideStep.STEP_1_2)
        {
            _step = eGuideStep.STEP_1_3;
        }
        if (cb != null)
        {
            cb();
        }
        if (effectId != -1)
        {
            AudioManager.Play(effectId);
        }
    }

    static Guide CreatGuidePanle()
    {
        // The panel goes under the top root, and its child named Guide must carry the Guide
        // component.
        GameObject panle = GameObject.Instantiate(m_instance.pre_guide) as GameObject;
        UI_Manager.AddToTopRoot(panle.transform);

        return panle.transform.FindChild("Guide").GetComponent<Guide>();
    }

    /// <summary>
    /// 检查是否步骤已完成
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    public static bool IsStepDone(eGuideStep step)
    {
        // NONE counts as done, so callers can pass it without a special case.
        if (step == eGuideStep.NONE)
        {
            return true;
        }

        // For STEP_2 or STEP_3 this may record the step before the lookup below.
        CheckPassLevelStepDone(step);

        return DataPool.Player.m_passPlayerGuideSteps.Contains((int)step);
    }
    /// <summary>
    /// 屏幕滚动相关功能的引导状态，需要在过关后检查功能开放状态
    /// </summary>
    /// <param name="step"></param>
    static void CheckPassLevelStepDone(eGuideStep step)
    {
        if (!DataPool.Player.m_passPlayerGuideSteps.Contains((int)step))
        {
            // Steps 2 and 3 complete on their own once levels 102 and 103 are passed, even if their
            // guides never showed.
            switch (step)
            {
                case eGuideStep.STEP_2:
                    if (IsLevelPass(102))
                    {
                        DoneGuideStep(eGuideStep.STEP_2);
                    }
                    break;
                case eGuideStep.STEP_3:
                    if (IsLevelPass(103))
                    {
                        DoneGuideStep(eGuideStep.STEP_3);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 是否过关
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    static bool IsLevelPass(int id)
    {
        // Linear scan of the passed levels by level id.
        for (int i = 0; i < DataPool.Player.m_passedLevels.Count; i++)
        {
            if (DataPool.Player.m_passedLevels[i].m_id == id)
            {
                return true;
            }
        }
        return false;
    }

    static void DoneGuideStep(eGuideStep step)
    {
        // Adds the id without checking for it first; IsStepDone reads the same collection.
        DataPool.Player.m_passPlayerGuideSteps.Add((int)step);
    }

}
