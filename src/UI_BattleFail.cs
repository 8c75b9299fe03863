/*
 * Wires the buttons of the battle-defeat panel in Awake. In Start it shows masks over the skill,
 * equipment and wings upgrade buttons whose features the player has not opened yet, and it always
 * hides the name-upgrade mask. Back hands control to the battle panel's OK handler. Each upgrade
 * button leaves the battle through UI_BattlePanel.BackToMenu with the matching menu type. Retry
 * restarts the fight only for drama battles.
 */
using UnityEngine;

public class UI_BattleFail : MonoBehaviour
{
    public UIButton m_backButton;
    public UIButton m_tryAgainButton;

    public UIButton m_skillUpgradeButton;
    public UIButton m_nameUpgradeButton;
    public UIButton m_equipmentUpgradeButton;
    public UIButton m_wingsUpgradeButton;

    //自定义
    public GameObject m_skillUpgradeMask;
    public GameObject m_nameUpgradeMask;
    public GameObject m_equipmentUpgradeMask;
    public GameObject m_wingsUpgradeMask;

    void Awake()
    {
        EventDelegate.Add(m_backButton.onClick, OnBackButton);
        EventDelegate.Add(m_tryAgainButton.onClick, OnTryAgainButton);
        EventDelegate.Add(m_skillUpgradeButton.onClick, OnSkillUpgradeButton);
        EventDelegate.Add(m_equipmentUpgradeButton.onClick, OnEquipmentUpgradeButton);
        EventDelegate.Add(m_wingsUpgradeButton.onClick, OnWingsUpgradeButton);
        EventDelegate.Add(m_nameUpgradeButton.onClick, OnNameUpgradeButton);
    }

    void Start()
    {
        m_skillUpgradeMask.SetActive(!DataPool.Player.HadPopupSkillOpen);
        m_equipmentUpgradeMask.SetActive(!DataPool.Player.HadPopupEquipmentOpen);
        m_wingsUpgradeMask.SetActive(!DataPool.Player.HadWingsOpen);

        m_nameUpgradeMask.SetActive(false);
    }


    void OnBackButton()
    {
        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        panel.OnOkButtonClick();
        return;
    }

    void OnTryAgainButton()
    {
        // Only drama battles are entered again, with the avatar, level and foe-point difficulty
        // stored on BattleManager. Endless and boss battles fall into empty cases, so retry does
        // nothing for them.
        switch (BattleManager.Instance.Battle_type)
        {
            case BattleManager.CombatType.DrameCombat:
                BattleManager.Instance.EnterDramaBattle(BattleManager.Instance.m_battleAvatarID,BattleManager.Instance.m_curLevelID,BattleManager.Instance.m_curFoePointDiff);
                break;
            case BattleManager.CombatType.EndlessCombat:

                break;
            case BattleManager.CombatType.BossCombat:
                break;
        }
    }

    void OnSkillUpgradeButton()
    {
        // The unlock flag is checked again at click time, so a locked feature shows the "not
        // unlocked" hint and the player stays in the battle result instead of leaving.
        if (!DataPool.Player.HadPopupSkillOpen)
        {
            UI_Hint.Show(CommonFunc.getCN("IsNoUnlock"), UI_Hint.IconType.None);
            return;
        }
        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        panel.BackToMenu(DataPool.BackToMenuType.SkillUpgrade);
    }
    void OnEquipmentUpgradeButton()
    {
        // Same guard as the skill button, using the equipment unlock flag that also drives its
        // mask in Start.
        if (!DataPool.Player.HadPopupEquipmentOpen)
        {
            UI_Hint.Show(CommonFunc.getCN("IsNoUnlock"), UI_Hint.IconType.None);
            return;
        }

        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        panel.BackToMenu(DataPool.BackToMenuType.Equipment);
    }
    void OnNameUpgradeButton()
    {
        // There is no unlock check here, which matches the name-upgrade mask being hidden
        // unconditionally in Start.
        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        panel.BackToMenu(DataPool.BackToMenuType.NameUpgrade);
    }
    void OnWingsUpgradeButton()
    {
        if (!DataPool.Player.HadWingsOpen)
        {
            UI_Hint.Show(CommonFunc.getCN("IsNoUnlock"), UI_Hint.IconType.None);
            return;
        }

        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        panel.BackToMenu(DataPool.BackToMenuType.Wings);
    }
}
