/*
 * Shows combat power and evaluation icons for the avatar selected in UI_AvatarChoicePanel. The
 * panel's fields hold the current and previous power between refreshes. Refresh reloads the data,
 * then RefreshCombatPower rolls the label to the new value and shows a rising arrow when power has
 * grown since the last refresh.
 */
using UnityEngine;


public class AvatarInfoBar : MonoBehaviour
{
    public UI_AvatarChoicePanel m_avatarChoicePanel;

    public UISprite m_evaluateIcon;
    public UISprite m_evaluateBG;

    public GameObject m_arrowUp;

    public UI_LabelNumberRoll m_combatPowerLabelRoll;

    //data
    private AvatarData m_avatarData = null;
    private SheetManager.AvatarBasicRow m_avatarBasicRow = null;


    void Awake()
    {

    }


    void Start()
    {

    }

    void Update()
    {

    }

    void InitData()
    {
        m_avatarData = DataPool.Player.GetAvatar(m_avatarChoicePanel.currentAvatarId);
        m_avatarBasicRow = SheetManager.AvatarBasic.FindByID(m_avatarChoicePanel.currentAvatarId);

        // Pins the tween's start and end height to where the bar is now, so the tween never
        // changes its height.
        TweenPosition tweenPosition = this.GetComponent<TweenPosition>();
        tweenPosition.from.y = this.transform.localPosition.y;
        tweenPosition.to.y = this.transform.localPosition.y;
    }

    // refresh items on this info bar
    //事前加载数据，方便刷新属性
    public void Refresh()
    {
        InitData();


        if (m_avatarData != null)
        {
            // 战力
            if (m_avatarChoicePanel.m_currentAvatarCombatPower == 0)
            {
                // Zero on the panel means the current power is not known yet, so the first refresh
                // computes it.
                m_avatarChoicePanel.m_currentAvatarCombatPower = m_avatarData.GetCombatPower();
            }
            // A previous power of zero marks the first display, so the label is set directly
            // instead of rolling up from nothing.
            if (m_avatarChoicePanel.m_preAvatarCombatPower == 0)
            {
                m_combatPowerLabelRoll.showNumber = m_avatarChoicePanel.m_currentAvatarCombatPower;
            }

            //更新角色等级
            RefreshAvatarLevel();

        }

        // refresh bar display
        RefreshCombatPower();
        RefreshEvaluateIcon();
    }

    /// <summary>
    /// 战力刷新
    /// </summary>
    public void RefreshCombatPower()
    {
        if (m_avatarData != null)
        {
            int _nextCombatPower = m_avatarData.GetCombatPower();
            m_combatPowerLabelRoll.BeginRoll(_nextCombatPower);

            m_avatarChoicePanel.m_currentAvatarCombatPower = _nextCombatPower;
        }
        else if (m_avatarChoicePanel.currentAvatarId > 0)
        {
            // An avatar the player has no data for is still rated, using a freshly built
            // AvatarData for its ID.
            AvatarData tmpData = new AvatarData(m_avatarChoicePanel.currentAvatarId);
            int _nextCombatPower = tmpData.GetCombatPower();
            m_combatPowerLabelRoll.BeginRoll(_nextCombatPower);

            m_avatarChoicePanel.m_currentAvatarCombatPower = _nextCombatPower;
        }

        RefreshArrowUp();
        // The shown power is stored as the previous one for the next comparison. With 1200 before
        // and 1350 now, the arrow shows, and 1350 becomes the new previous power.
        m_avatarChoicePanel.m_preAvatarCombatPower = m_avatarChoicePanel.m_currentAvatarCombatPower;
    }



    private void RefreshAvatarLevel()
    {
    }

    private void RefreshEvaluateIcon()
    {
        if (m_avatarBasicRow != null)
        {
            //评定图标
            m_evaluateIcon.spriteName = CommonFunc.GetEvaluateSpriteName(m_avatarBasicRow.Evaluate);
            m_evaluateBG.spriteName = CommonFunc.GetEvaluateBgSpriteName(m_avatarBasicRow.Evaluate);
        }
    }

    /// <summary>
    /// 加战力效果
    /// </summary>
    private void RefreshArrowUp()
    {
        // The arrow needs a gain over a known, non-zero previous power; equal or lower power hides
        // it.
        if (m_avatarChoicePanel.m_currentAvatarCombatPower > m_avatarChoicePanel.m_preAvatarCombatPower && m_avatarChoicePanel.m_preAvatarCombatPower != 0)
        {
            m_arrowUp.SetActive(true);
            TweenScale tweenScale = m_arrowUp.GetComponent<TweenScale>();
            // Each tween is reset to its start state and restarted, so a repeated gain replays the
            // whole animation.
            tweenScale.transform.localScale = Vector3.zero;
            tweenScale.enabled = true;
            tweenScale.ResetToBeginning();

            TweenPosition tweenPosition = m_arrowUp.GetComponent<TweenPosition>();
            tweenPosition.transform.localPosition = tweenPosition.from;
            tweenPosition.enabled = true;
            tweenPosition.ResetToBeginning();

            TweenAlpha tweenAlpha = m_arrowUp.GetComponent<TweenAlpha>();
            tweenAlpha.transform.GetComponent<UISprite>().alpha = 1;
            tweenAlpha.enabled = true;
            tweenAlpha.ResetToBeginning();
        }
        else
        {
            m_arrowUp.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the arrow at full size and fully opaque, at the start position of its position tween.
    /// </summary>
    public void ResetArrowUp()
    {
        m_arrowUp.transform.localScale = Vector3.one;
        m_arrowUp.GetComponent<UISprite>().alpha = 1;
        m_arrowUp.transform.localPosition = m_arrowUp.GetComponent<TweenPosition>().from;
    }
}
