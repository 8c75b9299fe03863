/*
 * Battle result panel: SetWinData or SetFailData activates the win or fail sub-view, and the OK
 * button records the outcome in BattleManager and routes back to a menu chosen by combat type.
 * BackToMenu stores that menu type in DataPool, then fades the screen and changes scene once the
 * fade completes. A flag limits this to a single run per panel instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_BattlePanel : UI_BasePanel
{
    public UI_BattleFail m_uiFail;
    public UI_BattleWin m_uiWin;
    private bool m_isBackToMenu = false;

    #region IFUConcretePanel
    public override void Show()
    {
        gameObject.SetActive(true);
        UI_Manager.CreatePanelAlphaFade(gameObject, 0.0f, 1.0f, 0.45f, 0.0f, UI_Manager.Instance.m_panelIn_0);
    }

    public override void Hide()
    {
        // The object is deactivated only in the fade's completion callback, so the fade-out stays
        // visible while it plays.
        UI_Manager.CreatePanelAlphaFade(gameObject, 1.0f, 0.0f, 0.45f, 0.0f, UI_Manager.Instance.m_panelOut_0, delegate()
        {
            gameObject.SetActive(false);
        }
        );
    }

    public override void Refresh()
    {
    }
    #endregion

    //入口
    public void SetWinData(int losePoint, List<int> awardBallIds, List<WealthData> AwardRewardDatas, List<WealthData> extraRewardDatas, List<int> extraIds)
    {
        m_uiWin.Set(losePoint, awardBallIds, AwardRewardDatas, extraRewardDatas, extraIds);
        m_uiWin.gameObject.SetActive(true);
    }

    //入口
    public void SetFailData(int score)
    {
        m_uiFail.gameObject.SetActive(true);
    }

    public void OnOkButtonClick()
    {
        // A win is recorded first and only overwritten with a loss when the battle was not won.
        BattleManager.Instance.IsSuccess = EBattleState.IsWin;

        if (!BattleManager.Instance.Result)
        {
            BattleManager.Instance.IsSuccess = EBattleState.isLose;
        }

        // Combat types other than these three leave the panel open with no scene change.
        switch (BattleManager.Instance.Battle_type)
        {
            case BattleManager.CombatType.BossCombat:
                BackToMenu(DataPool.BackToMenuType.BOSS);
                break;
            case BattleManager.CombatType.DrameCombat:
                BackToMenu(DataPool.BackToMenuType.LevelChoice);
                break;
            case BattleManager.CombatType.EndlessCombat:
                BackToMenu(DataPool.BackToMenuType.Endless);
                break;
        }
    }

    #region 关卡结算界面的按钮就按返回关卡选择界面的逻辑执行

    public void BackToMenu(DataPool.BackToMenuType backType)
    {
        // Repeated clicks during the fade return here, so only one scene change is queued.
        if (m_isBackToMenu) return;

        DataPool.Instance.m_backToMenuType = backType;
        m_isBackToMenu = true;

        //退出本关
        ScreenFadeController.Instance.FadeScene(true, delegate
        {
            SceneSwitch.Instance.ChangeScene(new PreloadSceneData(4, null, false, 0), false);
        });
    }

    #endregion
}
