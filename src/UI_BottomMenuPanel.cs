/*
 * Runs a bottom menu bar. Each bottom button gets its array index, which is cast to the Type enum
 * to pick the panel UI_Manager switches to. Four mode buttons open the level, endless, solo and
 * arena panels. Show recomputes red-point markers, grays out mode buttons whose player flags are
 * unset, and hides marker objects for features the player has opened, then activates the object.
 * Player state is read from DataPool.Instance.playerUnit on each call, and the selected avatar
 * comes from the avatar choice panel. A toggle button plays a tween group forward or back and
 * mirrors itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_BottomMenuPanel : UI_BasePanel
{
    /// <summary>
    /// Awake gives each button its index as the mark, and clicks cast that mark back to this enum,
    /// so the value order must match the order of m_bottomButtons. RedPointsRefresh casts each
    /// button's type field instead.
    /// </summary>
    public enum Type
    {
        Backpack,
        Skill,
        Equipment,
        Winds,
        DrawCard,
        Achievement,
        Store
    }
    public Transform m_bottomMenu;

    public UI_BottomButton[] m_bottomButtons;

    public UIButton buttonA;

    public UIButton buttonB;

    public UIButton buttonC;

    public UIButton btnArena;

    public UIButton m_hideBottomMenuButton;


    [Space(10)]
    public GameObject equipmentKongfu;

    public GameObject equipmentEquipment;

    public GameObject ick;

    public GameObject equipmentWings;

    public GameObject ickk;

    public GameObject cry;

    [Space(10)]
    public UI_TweenGroup hidBottomTweenGroup;
    public GameObject ishowbottommenu;

    /// <summary>
    /// Whether the menu is currently tweened away. It starts false and each toggle click flips it.
    /// </summary>
    private bool m_hideBottomMenu;

    private void Awake()
    {
        // Init function
        for (int i = 0; i < m_bottomButtons.Length; i++)
        {
            // With this enum order, the button at index 2 maps to Type.Equipment when
            // OnBottomsButtonClick casts the mark.
            m_bottomButtons[i].m_mark = i;
            m_bottomButtons[i].m_onClickIndex = OnBottomsButtonClick;
        }

        EventDelegate.Add(buttonA.onClick, OnPlotModeClick);
        EventDelegate.Add(buttonB.onClick, OnChallengeModeClick);
        EventDelegate.Add(buttonC.onClick, OnSoloModeButtonClick);
        EventDelegate.Add(btnArena.onClick, OnArenaModeButtonClick);
        EventDelegate.Add(m_hideBottomMenuButton.onClick, OnHideBottomMenuButtonClick);
    }

    // override abstract function
    public override void Show()
    {
        // Red points are recomputed on every Show, before lock states are applied and the object
        // is activated.
        Refresh();

        // check lock
        CheckLock();

        InitTutorial();

        this.gameObject.SetActive(true);
    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        RedPointsRefresh();
    }

    // checking lock function
    public void CheckLock()
    {
        // The flag is negated, so each mode button stays grayed while its feature is still closed.
        UI_Manager.GraySprite(buttonB.GetComponent<UI_GrayElement>(), !DataPool.Instance.playerUnit.HadPopupEndlessOpen);

        UI_Manager.GraySprite(buttonC.GetComponent<UI_GrayElement>(), !DataPool.Instance.playerUnit.HadBossLevelOpen);

        UI_Manager.GraySprite(btnArena.GetComponent<UI_GrayElement>(), !DataPool.Instance.playerUnit.HadArenaOpen);

        // These objects are only deactivated here and never reactivated. Once a feature flag is
        // true, its object stays hidden.
        if (DataPool.Instance.playerUnit.HadPopupSkillOpen)
            equipmentKongfu.SetActive(false);

        if (DataPool.Instance.playerUnit.HadPopupEquipmentOpen)
        {
            equipmentEquipment.SetActive(false);
            ick.SetActive(false);
        }
        if (DataPool.Instance.playerUnit.HadWingsOpen)
            equipmentWings.SetActive(false);

        if (DataPool.Instance.playerUnit.HadTreasureOpen)
            ickk.SetActive(false);

        // cry is deactivated on every call, whatever the player flags are.
        cry.SetActive(false);
    }

    // red points function
    private void RedPointsRefresh()
    {
        for (int i = 0; i < m_bottomButtons.Length; i++)
        {
            // Each button starts with no red point, and only the Skill case can set check to true.
            bool check = false;

            // Uses the button's own type field rather than its index, so a red point follows the
            // button's type wherever the button sits in the array.
            Type type = (Type)m_bottomButtons[i].type;
            switch (type)
            {
                case Type.Equipment:
                    if (DataPool.Instance.playerUnit.HadPopupEquipmentOpen == false)
                        break;
                    break;
                case Type.Achievement:

                    break;
                case Type.Skill:
                    if (DataPool.Instance.playerUnit.HadPopupSkillOpen == false)
                        break;
                    // The avatar id comes from the choice panel. Zero or negative ids are treated
                    // as avatar 1.
                    int id = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).currentAvatarId;
                    if (id <= 0)
                        id = 1;

                    List<SheetManager.SkillPropRow> items = SheetManager.SkillProp.FindByAvatarID(id);
                    AvatarData info = DataPool.Instance.playerUnit.GetAvatar(id);
                    if (info == null) break;
                    if (DataPool.Instance.playerUnit.ContainAvatar(id) == false)
                    {
                        break;
                    }
                    int avatarLevel = (int)info.Level;

                    for (int j = 0; j < items.Count; j++)
                    {
                        SheetManager.SkillPropRow itema = items[j];

                        // Looks up the upgrade row for the next level. A skill at level 3 checks
                        // row (SpellID, 4); if there is no row, there is no next level and the
                        // skill is skipped.
                        int skillLevel = GetSkillLevelByID(itema.SpellID) + 1;
                        SheetManager.SkillUpgradeRow item = SheetManager.SkillUpgrade.FindByID_Level(itema.SpellID, skillLevel);
                        if (item == null)
                            continue;
                        // A level-5 avatar with a level-5 skill shows no point for that skill.
                        // GetSkillLevelByID reads levels through ReadyToBattleID, not through id.
                        if (avatarLevel == GetSkillLevelByID(itema.SpellID))
                            continue;

                        if (itema.IsUpgradable == false)
                            continue;

                        // Money is truncated to int before it is compared with the copper cost.
                        // One affordable, upgradable skill is enough to light the point and end
                        // the loop.
                        if ((int)DataPool.Instance.playerUnit.Money < item.UpgradeCopperCost)
                            continue;
                        check = true;
                        break;

                    }

                    break;
                default:
                    break;
            }

            m_bottomButtons[i].m_redPointImage.SetActive(check);
        }
    }


    int GetSkillLevelByID(int ID)
    {
        // Reads the battle-ready avatar, not the avatar checked in RedPointsRefresh. Ids below 1
        // fall back to 1, and a skill that isn't found yields level 0.
        int id = DataPool.Instance.playerUnit.ReadyToBattleID;
        if (id < 1) id = 1;
        List<SkillData> skills = DataPool.Instance.playerUnit.GetAvatar(id).SkillDatas;
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i].skillID == ID)
                return skills[i].skillLevel;
        }
        return 0;
    }

    // button function
    private void OnBottomsButtonClick(int clickMark)
    {
        // clickMark is the button's array index from Awake, cast straight to Type.
        Type type = (Type)clickMark;
        switch (type)
        {
            case Type.Achievement:
                UI_Manager.ChangePanel(UI_Manager.PanelType.AchievementPanel);
                break;
            case Type.Backpack:
                UI_Manager.ChangePanel(UI_Manager.PanelType.BackpackPanel);
                break;
            case Type.Equipment:
                // Equipment, Skill and Winds need the avatar selected on the choice panel to be
                // owned. Otherwise a hint is shown and the panel stays unchanged.
                if (DataPool.Instance.playerUnit.ContainAvatar(UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).currentAvatarId) == false)
                {
                    UI_Hint.Show(CommonFunc.getCN("该捕将未激活"), UI_Hint.IconType.None);
                    break;
                }
                UI_Manager.ChangePanel(UI_Manager.PanelType.EquipmentPanel);
                break;
            case Type.Skill:

                if (DataPool.Instance.playerUnit.ContainAvatar(UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).currentAvatarId))
                {
                    UI_Manager.ChangePanel(UI_Manager.PanelType.SkillPanel);
                }
                else
                    UI_Hint.Show(CommonFunc.getCN("AvatarNotActivation"), UI_Hint.IconType.None);
                break;
            case Type.Store:
                UI_Manager.ChangePanel(UI_Manager.PanelType.NewStorePanel);
                break;
            case Type.Winds:
                if (DataPool.Instance.playerUnit.ContainAvatar(UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).currentAvatarId) == false)
                {
                    UI_Hint.Show("该捕将尚未激活", UI_Hint.IconType.None);
                    break;
                }
                UI_Manager.ChangePanel(UI_Manager.PanelType.WingsPanel);
                break;
            case Type.DrawCard:
                UI_Manager.ChangePanel(UI_Manager.PanelType.DrawCardPanel);
                break;
            default:break;
        }
    }

    private void OnPlotModeClick()
    {
        UI_Manager.ChangePanel(UI_Manager.PanelType.LevelChoicePanel);
    }

    private void OnChallengeModeClick()
    {
        UI_Manager.ChangePanel(UI_Manager.PanelType.EndlessLevelPanel);
    }

    private void OnSoloModeButtonClick()
    {
        UI_Manager.ChangePanel(UI_Manager.PanelType.SoloLevelPanel);
    }

    private void OnArenaModeButtonClick()
    {
        // Arena needs network reachability. When offline, only a hint is shown and the panel does
        // not change.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UI_Hint.Show("需要联网才能体验竞技挑战", UI_Hint.IconType.None);
            return;
        }

        UI_Manager.ChangePanel(UI_Manager.PanelType.ArenaPanel, false);
    }

    private void OnHideBottomMenuButtonClick()
    {
        if (m_hideBottomMenu)
        {
            hidBottomTweenGroup.PlayReverse();
        }
        else
        {
            hidBottomTweenGroup.PlayForward();
        }
        // The flag flips after the direction is chosen, so the first click plays forward and the
        // second plays in reverse.
        m_hideBottomMenu = !m_hideBottomMenu;

        Vector3 newScale = m_hideBottomMenuButton.transform.localScale;
        // Negating the x scale mirrors the toggle button on each click, so 1 becomes -1 and then 1
        // again.
        newScale.x *= -1;
        m_hideBottomMenuButton.transform.localScale = newScale;
    }

    private void InitTutorial()
    {
    }
}
