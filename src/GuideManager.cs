/*
 * Drives the step-by-step tutorial. Progress is a (group, step) pair kept on DataPool.Player, and
 * the step indexes the guide sheet rows of the current group. Panels call FirstCheck and the panel
 * checks to match that pair to what the player has already done, and to call Repaint, which draws
 * the row's talk box, click region or full-screen click on a lazily created Guide overlay. Clicks
 * on the overlay come back to OnClick, which either advances Talk rows itself or runs the callback
 * that Start registered for the current pair. Advancing past a group's last row rolls over to the
 * next group, and the guide stays on while the group is below STEP_COUNT.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;


public class GuideManager : SingletonBehaviour<GuideManager>
{
    /// <summary>
    /// Number of tutorial groups, 0 to 9. Once guideGroupStep reaches 10, isGuideOn is false and
    /// the entry points here either return early or match no case.
    /// </summary>
    public const int STEP_COUNT = 10;

    [Header("Prefab")]
    public Guide guidePrefab;

    private Guide m_guide = null;

    /// <summary>
    /// Creates the overlay on first access and parents it under the UI root; later reads return
    /// that same instance. Repaint is the usual first reader, so the overlay appears only when a
    /// row is drawn.
    /// </summary>
    public Guide guide
    {
        get
        {
            if (null == m_guide)
            {
                var go = Object.Instantiate(guidePrefab.gameObject) as GameObject;
                m_guide = go.GetComponent<Guide>();
                UI_Manager.AddTo(m_guide.transform, UI_Manager.UIRoot.transform);
            }
            return m_guide;
        }
    }

    /// <summary>
    /// Queried from the sheet on every access for the current group, and guideStep indexes into it.
    /// After the group changes, the same index points into a different list.
    /// </summary>
    private List<SheetManager.GuideRow> guideRows
    {
        get
        {
            return SheetManager.Guide.FindByGroupStep(guideGroupStep);
        }
    }

    /// <summary>
    /// Stored on DataPool.Player. Setting it leaves guideStep untouched, so callers assign the step
    /// right after it.
    /// </summary>
    public static int guideGroupStep
    {
        get
        {
            return DataPool.Player.GuideGroupStep;
        }
        set
        {
            DataPool.Player.GuideGroupStep = value;
        }
    }

    public static int guideStep
    {
        get
        {
            return DataPool.Player.GuideStep;
        }
        // Writes the step, then rolls over once it passes the end of the current group's rows. For
        // example, with 6 rows in group 2, setting 6 stores group 3 step 0 and sends the event
        // "Turotial_3". Only one rollover happens per assignment, and the check uses the group as
        // it stands, so assign the group before the step.
        set
        {
            DataPool.Player.GuideStep = value;

            if (DataPool.Player.GuideStep >= Instance.guideRows.Count)
            {
                DataPool.Player.GuideGroupStep++;
                DataPool.Player.GuideStep = 0;

                StatisticsManager.onEvent("Turotial_" + DataPool.Player.GuideGroupStep);
            }
        }
    }

    /// <summary>
    /// Inspector switch; when false the guide counts as off whatever the saved progress is.
    /// </summary>
    public bool isOn = true;

    public static bool isGuideOn
    {
        get
        {
            return guideGroupStep < STEP_COUNT && Instance.isOn;
        }
    }

    /// <summary>
    /// Matches saved progress to the player's state. A row with a JumpTo value moves straight to
    /// the pair it names. Otherwise the current group's case moves step 0 to 1 once that group's
    /// level is passed, and moves step 1 to 2 if its feature panel was already opened, or back to 0
    /// if not. Groups with no case, such as 0 and 7, keep their pair.
    /// </summary>
    public static void FirstCheck()
    {
        if (!isGuideOn)
        {
            return;
        }

        // The row is read before anything changes, so JumpTo comes from the row of the pair as it
        // was on entry.
        var _stepRow = Instance.guideRows[guideStep];

        if (string.IsNullOrEmpty(_stepRow.JumpTo))
        {
            switch (guideGroupStep)
            {
                case 1:

                    // Group 1 depends on level 101. Without that level, progress returns to group
                    // 0 step 0; the group is assigned first so the step setter checks against
                    // group 0's rows.
                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(101))
                        {
                            guideStep = 1;
                        }
                        else
                        {
                            guideGroupStep = 0;
                            guideStep = 0;
                        }
                    }

                    break;
                case 2:

                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(103))
                        {
                            guideStep = 1;
                        }
                    }
                    else if (guideStep == 1)
                    {
                        if (DataPool.Player.HadPopupEquipmentOpen)
                        {
                            guideStep = 2;
                        }
                        else
                        {
                            guideStep = 0;
                        }
                    }

                    break;
                case 3:

                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(105))
                        {
                            guideStep = 1;
                        }
                    }

                    break;
                case 4:

                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(202))
                        {
                            guideStep = 1;
                        }
                    }
                    else if (guideStep == 1)
                    {
                        if (DataPool.Player.HadPopupSkillOpen)
                        {
                            guideStep = 2;
                        }
                        else
                        {
                            guideStep = 0;
                        }
                    }

                    break;
                case 5:

                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(205))
                        {
                            guideStep = 1;
                        }
                    }
                    else if (guideStep == 1)
                    {
                        if (DataPool.Player.HadTreasureOpen)
                        {
                            guideStep = 2;
                        }
                        else
                        {
                            guideStep = 0;
                        }
                    }

                    break;
                case 6:

                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(303))
                        {
                            guideStep = 1;
                        }
                    }

                    break;
                case 8:

                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(405))
                        {
                            guideStep = 1;
                        }
                    }
                    else if (guideStep == 1)
                    {
                        if (DataPool.Player.HadBossLevelOpen)
                        {
                            guideStep = 2;
                        }
                        else
                        {
                            guideStep = 0;
                        }
                    }

                    break;
                case 9:

                    if (guideStep == 0)
                    {
                        if (DataPool.Player.CheckLevelIsPassed(505))
                        {
                            guideStep = 1;
                        }
                    }
                    else if (guideStep == 1)
                    {
                        if (DataPool.Player.HadPopupEndlessOpen)
                        {
                            guideStep = 2;
                        }
                        else
                        {
                            guideStep = 0;
                        }
                    }

                    break;
            }
        }
        else
        {
            // JumpTo holds "group,step". For example, "3,0" sets group 3 and then step 0, and the
            // step assignment still passes through the rollover check.
            var _jump = SheetUtility.SplitByComma(_stepRow.JumpTo);

            guideGroupStep = _jump[0];
            guideStep = _jump[1];
        }
    }

    /// <summary>
    /// Runs CheckSkip first so a skipped group is never drawn, then redraws only at the listed
    /// pairs. Step 1 of groups 2, 4, 5, 8 and 9 is reached by their step 0 callbacks, which return
    /// to avatar choice and advance without Repaint, so it is drawn here.
    /// </summary>
    public static void AvatarChoicePanelChcek()
    {
        CheckSkip();

        switch (guideGroupStep)
        {
            case 0:
                if (guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 2:
                if (guideStep == 1 || guideStep == 2)
                {
                    Repaint();
                }
                break;
            case 3:
                if (guideStep == 1)
                {
                    Repaint();
                }
                break;
            case 4:
                if (guideStep == 1 || guideStep == 2)
                {
                    Repaint();
                }
                break;
            case 5:
                if (guideStep == 1 || guideStep == 2 || guideStep == 5)
                {
                    Repaint();
                }
                break;
            case 6:
                if (guideStep == 1)
                {
                    Repaint();
                }
                break;
            case 7:
                if (guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 8:
                if (guideStep == 1 || guideStep == 2)
                {
                    Repaint();
                }
                break;
            case 9:
                if (guideStep == 1 || guideStep == 2)
                {
                    Repaint();
                }
                break;
        }
    }

    /// <summary>
    /// Draws only group 1 step 0, and only after level 101 is passed, the same condition FirstCheck
    /// uses to advance that step.
    /// </summary>
    public static void LevelChoicePanelCheck()
    {
        CheckSkip();

        switch (guideGroupStep)
        {
            case 1:
                if (DataPool.Player.CheckLevelIsPassed(101) && guideStep == 0)
                {
                    Repaint();
                }
                break;
        }
    }

    /// <summary>
    /// Draws step 0 of a group on the battle panel once that group's level is passed, using the
    /// same level numbers as FirstCheck. Unlike the menu checks, this one does not run CheckSkip
    /// first.
    /// </summary>
    public static void BattlePanelCheck()
    {
        switch (guideGroupStep)
        {
            case 2:
                if (DataPool.Player.CheckLevelIsPassed(103) && guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 3:
                if (DataPool.Player.CheckLevelIsPassed(105) && guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 4:
                if (DataPool.Player.CheckLevelIsPassed(202) && guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 5:
                if (DataPool.Player.CheckLevelIsPassed(205) && guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 6:
                if (DataPool.Player.CheckLevelIsPassed(303) && guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 8:
                if (DataPool.Player.CheckLevelIsPassed(405) && guideStep == 0)
                {
                    Repaint();
                }
                break;
            case 9:
                if (DataPool.Player.CheckLevelIsPassed(505) && guideStep == 0)
                {
                    Repaint();
                }
                break;
        }
    }

    /// <summary>
    /// Skips ahead when the player already owns a given avatar. Owning avatar 2 during group 1
    /// moves to group 2 step 0, and owning avatar 3 during group 3 moves to group 4 step 0.
    /// </summary>
    public static void CheckSkip()
    {
        switch (guideGroupStep)
        {
            case 1:
                if (DataPool.Player.ContainAvatar(2))
                {
                    guideGroupStep = 2;
                    guideStep = 0;
                }
                break;
            case 3:
                if (DataPool.Player.ContainAvatar(3))
                {
                    guideGroupStep = 4;
                    guideStep = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Registers click callbacks keyed by (group, step). If the guide is off when Start runs,
    /// nothing is registered, and OnClick finds no callback for any pair afterwards. Every callback
    /// advances guideStep itself, so the rollover rule applies. Those that also call Repaint draw
    /// the next row at once; the others leave drawing to a panel check, or to OnClick hiding the
    /// guide when the row is over.
    /// </summary>
    void Start()
    {
        if (!isGuideOn)
        {
            return;
        }

        #region 0 [1, 2, 3, 4, 5]

        #region 0, 1

        // Only Click and ScreenClick rows are looked up in this table. Talk rows need no entry
        // because OnClick advances them itself, and a click row with no entry only hides the guide
        // if its row is over.
        GuideStep _itemKey;

        _itemKey = new GuideStep(0, 1);

        // The bottom-menu action runs before the step advances, so the menu has already changed
        // when Repaint draws the next row.
        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage("OnPlotModeClick");

            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 0, 2

        _itemKey = new GuideStep(0, 2);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 0, 3

        _itemKey = new GuideStep(0, 3);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 0, 4

        _itemKey = new GuideStep(0, 4);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 0, 5

        _itemKey = new GuideStep(0, 5);

        // No Repaint after this step, unlike steps 1 to 4 of this group.
        AddCall(_itemKey, delegate () 
        {
            ++guideStep;

            AudioManager.Play(3);

        });

        #endregion

        #endregion

        #region 1 [0, 1, 3]

        #region 1, 0

        _itemKey = new GuideStep(1, 0);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 1, 1

        _itemKey = new GuideStep(1, 1);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 1, 3

        _itemKey = new GuideStep(1, 3);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 2 [0, 1, 3, 4, 5, 7]

        #region 2, 0

        _itemKey = new GuideStep(2, 0);

        // Returns from battle to avatar choice and moves to step 1 without drawing it;
        // AvatarChoicePanelChcek draws step 1 once that panel shows. Groups 3 to 6, 8 and 9 start
        // the same way.
        AddCall(_itemKey, delegate () 
        {
            UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel).BackToMenu(DataPool.BackToMenuType.AvatarChoice);
            
            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #region 2, 1

        _itemKey = new GuideStep(2, 1);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();
        });

        #endregion

        #region 2, 3

        _itemKey = new GuideStep(2, 3);

        // Sends OnBottomsButtonClick with 2 to the bottom menu, then advances and redraws. The
        // same message goes with 1, 4 and 5 in groups 4, 5 and 6, and with 2 again in group 7.
        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage(
                "OnBottomsButtonClick", 
                2);

            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 2, 4

        _itemKey = new GuideStep(2, 4);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 2, 5

        _itemKey = new GuideStep(2, 5);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 2, 7

        _itemKey = new GuideStep(2, 7);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 3 [0, 2, 3, 4]

        #region 3, 0

        _itemKey = new GuideStep(3, 0);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel).BackToMenu(DataPool.BackToMenuType.AvatarChoice);

            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #region 3, 2

        _itemKey = new GuideStep(3, 2);

        // Selects avatar 3 on the avatar choice panel before the step advances and the next row is
        // drawn.
        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).SelectAvatar(3);

            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 3, 3

        _itemKey = new GuideStep(3, 3);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 3, 4

        _itemKey = new GuideStep(3, 4);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 4 [0, 1, 2, 3]

        #region 4, 0

        _itemKey = new GuideStep(4, 0);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel).BackToMenu(DataPool.BackToMenuType.AvatarChoice);

            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #region 4, 1

        _itemKey = new GuideStep(4, 1);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();
        });

        #endregion

        #region 4, 2

        _itemKey = new GuideStep(4, 2);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage(
                "OnBottomsButtonClick", 
                1);

            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 4, 3

        _itemKey = new GuideStep(4, 3);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 5 [0, 1, 2, 4]

        #region 5, 0

        _itemKey = new GuideStep(5, 0);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel).BackToMenu(DataPool.BackToMenuType.AvatarChoice);

            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #region 5, 1

        _itemKey = new GuideStep(5, 1);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();
        });

        #endregion

        #region 5, 2

        _itemKey = new GuideStep(5, 2);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage(
                "OnBottomsButtonClick", 
                4);

            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 5, 4

        _itemKey = new GuideStep(5, 4);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 6 [0, 2, 3]

        #region 6, 0

        _itemKey = new GuideStep(6, 0);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel).BackToMenu(DataPool.BackToMenuType.AvatarChoice);

            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #region 6, 2

        _itemKey = new GuideStep(6, 2);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage(
                "OnBottomsButtonClick", 
                5);

            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 6, 3

        _itemKey = new GuideStep(6, 3);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 7 [1, 2]

        #region 7, 1

        // Group 7 has no step 0 callback here. Its step 0 is drawn by AvatarChoicePanelChcek, and
        // FirstCheck has no case for this group.
        _itemKey = new GuideStep(7, 1);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage(
                "OnBottomsButtonClick", 
                2);

            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 7, 2

        _itemKey = new GuideStep(7, 2);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 8 [0, 1, 2, 3]

        #region 8, 0

        _itemKey = new GuideStep(8, 0);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel).BackToMenu(DataPool.BackToMenuType.AvatarChoice);

            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #region 8, 1

        _itemKey = new GuideStep(8, 1);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();
        });

        #endregion

        #region 8, 2

        _itemKey = new GuideStep(8, 2);

        AddCall(_itemKey, delegate ()
        {
            // The bottom menu receives OnSoloModeButtonClick with no argument before the step
            // advances.
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage("OnSoloModeButtonClick");
            
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 8, 3

        _itemKey = new GuideStep(8, 3);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #endregion

        #region 9 [0, 1, 2, 4]

        #region 9, 0

        _itemKey = new GuideStep(9, 0);

        AddCall(_itemKey, delegate ()
        {
            UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel).BackToMenu(DataPool.BackToMenuType.AvatarChoice);

            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #region 9, 1

        _itemKey = new GuideStep(9, 1);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            Repaint();
        });

        #endregion

        #region 9, 2

        _itemKey = new GuideStep(9, 2);

        AddCall(_itemKey, delegate ()
        {
            // The bottom menu receives OnChallengeModeClick before the step advances and the next
            // row is drawn.
            UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).SendMessage("OnChallengeModeClick");
            
            ++guideStep;

            Repaint();

            AudioManager.Play(3);
        });

        #endregion

        #region 9, 4

        _itemKey = new GuideStep(9, 4);

        AddCall(_itemKey, delegate ()
        {
            ++guideStep;

            AudioManager.Play(3);
        });

        #endregion

        #endregion
    }

    /// <summary>
    /// Callbacks per (group, step), filled by Start through AddCall and read by OnClick. OnClick
    /// builds a new key on every click, so a lookup succeeds only if GuideStep compares by its two
    /// numbers.
    /// </summary>
    private Dictionary<GuideStep, UnityAction> m_UnityActionList = new Dictionary<GuideStep, UnityAction>();

    /// <summary>
    /// Draws the current row according to its ScreenHelp value, then rebinds the overlay's click
    /// handler to OnClick. For Click rows, BlockStartPosition and BlockEndPosition are "x,y" pairs
    /// packed into one Vector4; for example, "100,200" and "300,260" give (100, 200, 300, 260). A
    /// ScreenHelp value matching none of the three types leaves the overlay as it was but still
    /// rebinds the handler.
    /// </summary>
    public static void Repaint()
    {
        if (!isGuideOn)
        {
            return;
        }

        SheetManager.GuideRow _stepRow = Instance.guideRows[guideStep];

        GuideType _guideType = (GuideType)_stepRow.ScreenHelp;

        switch (_guideType)
        {
            case GuideType.Talk:
                Instance.guide.SetTalk(_stepRow.ScreenText);
                break;
            case GuideType.Click:
                {
                    var _point1 = SheetUtility.SplitFloatByComma(_stepRow.BlockStartPosition);
                    var _point2 = SheetUtility.SplitFloatByComma(_stepRow.BlockEndPosition);

                    Instance.guide.SetClick(new Vector4(_point1[0], _point1[1], _point2[0], _point2[1]));
                }
                break;
            case GuideType.ScreenClick:
                Instance.guide.SetScreenClick();
                break;

        }

        // Assigned rather than added, so however many times Repaint runs, the overlay holds this
        // one handler.
        Instance.guide.onClick = Instance.OnClick;
    }

    /// <summary>
    /// Tests the backing field instead of the guide property, so hiding never instantiates the
    /// overlay.
    /// </summary>
    public static void Release()
    {
        if (null == Instance.m_guide)
        {
            return;
        }
        
        Instance.guide.Hide();
    }

    /// <summary>
    /// IsOver is read before anything advances, because advancing changes which row guideStep
    /// points at and may change the group. Talk rows advance here, then either hide the guide or
    /// draw the next row. Click rows run the callback for the pair current at the click, which does
    /// its own advancing, then hide the guide if the clicked row was marked over.
    /// </summary>
    void OnClick(GuideType _guideType)
    {
        if (!isGuideOn)
        {
            return;
        }

        bool _guideOver = Instance.guideRows[guideStep].IsOver;
        switch (_guideType)
        {
            case GuideType.Talk:
                {
                    ++guideStep;

                    if (_guideOver)
                    {
                        Release();
                    }
                    else
                    {
                        Repaint();
                    }

                    AudioManager.Play(3);
                }
                break;
            case GuideType.Click:
            case GuideType.ScreenClick:
                {
                    // The key is built before the callback runs, because the callback itself
                    // changes guideStep.
                    GuideStep _guideStep = new GuideStep(guideGroupStep, guideStep);

                    if (m_UnityActionList.ContainsKey(_guideStep))
                    {
                        m_UnityActionList[_guideStep].Invoke();
                    }

                    if (_guideOver)
                    {
                        Release();
                    }
                }
                break;
        } 
    }

    /// <summary>
    /// Registers or replaces the callback for a pair. The value is assigned after the add in either
    /// case, so a second call with the same key overwrites the first.
    /// </summary>
    public static void AddCall(GuideStep _guideStep, UnityAction _event)
    { 
        if (!Instance.m_UnityActionList.ContainsKey(_guideStep))
        {
            Instance.m_UnityActionList.Add(_guideStep, _event);
        }

        Instance.m_UnityActionList[_guideStep] = _event;
    }
}
