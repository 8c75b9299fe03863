/*
 * Closes the simple victory screen on any click of its collider trigger, through the battle
 * panel's OK handler.
 */
using UnityEngine;

public class UI_BattleWinSimple : MonoBehaviour
{
    public UIEventTrigger m_colliderTrigger;


    void Awake()
    {
        EventDelegate.Add(m_colliderTrigger.onClick, OnTriggerClick);
    }

    void OnTriggerClick()
    {
        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        panel.OnOkButtonClick();
    }
}
