/*
 * Drives a tutorial overlay made of a mask, a talk box, a pointing hand, a click-area widget and a
 * full-screen trigger. SetTalk, SetScreenClick and SetClick each switch the overlay to one of
 * three layouts. SetClick also places the click area, the hand and the mask hole at a given local
 * point. Awake routes taps on the click area to OnTriggerClick and taps on the screen trigger to
 * OnScreenTriggerClick; both prefer the onClick callback when it is set. OnEnable opens a talking
 * panel on guide steps 8 and 11, and the background button switches back to mask and hand.
 */
using UnityEngine;

public class Guide:MonoBehaviour{
    public UITexture m_mask;//遮罩
    public UI_GuideTalking m_talk;//对话
    public UI_GuideHand m_hande;//手
    public UIWidget m_trigger;//触发范围
    public UIEventTrigger m_screenTrigger;
    public UnityEngine.Events.UnityAction<GuideType> onClick;
    public UnityEngine.Events.UnityAction onGuideClick;
    public GameObject m_talkingPanel;
    public TweenTransform m_posTweener;
    public GameObject m_bgBtn;

    #region 公共API
    /// <summary>
    /// 隐藏所有
    /// </summary>
    public void Hide()
    {
        // Hides the five overlay parts but leaves the talking panel and the background button as
        // they are.
        m_talk.gameObject.SetActive(false);
        m_hande.gameObject.SetActive(false);
        m_trigger.gameObject.SetActive(false);
        m_mask.gameObject.SetActive(false);
        m_screenTrigger.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // The step is read once for each test; a single step value can match at most one of the
        // two branches.
        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_8)
        {
                m_talkingPanel.GetComponent<UITalkingGuidePanel>().SetPanel(1000);
                m_talkingPanel.SetActive(true);
                m_posTweener.PlayForward();
        }

        if(PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_11)
        {
            m_talkingPanel.GetComponent<UITalkingGuidePanel>().SetPanel(1001);
            m_talkingPanel.SetActive(true);
            m_posTweener.PlayForward();

        }
    }

    void OnDisable()
    {
        // Rewinds the tween so that PlayForward in the next OnEnable starts from the beginning.
        m_posTweener.ResetToBeginning();
    }
    /// <summary>
    /// 显示对话
    /// </summary>
    /// <param name="text">the row's talk text</param>
    public void SetTalk(string text)
    {
        // A talk row is read anywhere on the screen, so only the talk and the screen trigger show.
        m_screenTrigger.gameObject.SetActive(true);
        m_talk.gameObject.SetActive(true);
        m_talk.Set(text);
        m_hande.gameObject.SetActive(false);
        m_trigger.gameObject.SetActive(false);
        m_mask.gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示全屏触发
    /// </summary>
    public void SetScreenClick()
    {
        m_screenTrigger.gameObject.SetActive(true);
        m_talk.gameObject.SetActive(false);
        m_hande.gameObject.SetActive(false);
        m_trigger.gameObject.SetActive(false);
        m_mask.gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示点击
    /// </summary>
    /// <param name="id"></param>
    public void SetClick(Vector4 id)//中心点以及高宽
    {
        // The click layout turns on the hand, the mask and the click area and hides both the talk
        // box and the full-screen trigger.
        m_screenTrigger.gameObject.SetActive(false);

        m_talk.gameObject.SetActive(false);

        m_hande.gameObject.SetActive(true);
        m_trigger.gameObject.SetActive(true);
        m_mask.gameObject.SetActive(true);

        // x and y give the local position; z and w give the width and height, truncated to int.
        // For example, (120, -40, 200.7, 80) yields a 200 by 80 click area at (120, -40), with the
        // hand at the same point.
        Vector2 pos = new Vector2(id.x, id.y);
        m_trigger.transform.localPosition = pos;
        m_trigger.width = (int)id.z;
        m_trigger.height = (int)id.w;
        m_hande.transform.localPosition = pos;
        m_hande.AdaptiveRotation();

        // Passes the point to the mask material's _Position, with fixed values 0 and 140 in z and
        // w.
        m_mask.material.SetVector("_Position", new Vector4(pos.x, pos.y, 0, 140));
        // Turning the texture off and on again re-registers the widget, so it redraws with the new
        // material vector.
        m_mask.enabled = false;
        m_mask.enabled = true;
    }



    public void ShowGuide(UISprite icon, UnityEngine.Events.UnityAction action)
    {
        // Shows the guide's parent root. OnTriggerClick hides it again after a tap when no onClick
        // callback is set.
        gameObject.transform.parent.gameObject.SetActive(true);
        onGuideClick = action;
        // Converts the icon's position into the local space of the guide's parent, so SetClick can
        // use it directly.
        Vector3 rootPosition = GetCurrentRootPosition(icon.gameObject);
        SetClick(new Vector4(rootPosition.x, rootPosition.y, icon.width, icon.height));
    }

    private Vector3 GetCurrentRootPosition(GameObject gameObject)
    {
        Transform oldParent = gameObject.transform.parent;
        // Temporarily reparents the object to read its localPosition in the guide parent's space,
        // then restores the old parent. Unity's parent setter keeps the world position, so only
        // the local coordinates change.
        gameObject.transform.parent = this.gameObject.transform.parent;

        Vector3 result = gameObject.transform.localPosition;
        gameObject.transform.parent = oldParent;
        return result;
    }

    void Awake()
    {
        // Awake expects a UIEventTrigger on the click-area widget.
        EventDelegate.Add(m_trigger.GetComponent<UIEventTrigger>().onClick,OnTriggerClick);
        EventDelegate.Add(m_screenTrigger.onClick, OnScreenTriggerClick);
    }

    private void OnTriggerClick()
    {
        // The group/step guide (GuideManager) takes the tap through onClick and keeps its root.
        if (onClick != null)
        {
            onClick(GuideType.Click);
            return;
        }

        // Without onClick, a tap closes the whole guide root before the ShowGuide callback runs.
        gameObject.transform.parent.gameObject.SetActive(false);

        if (onGuideClick != null)
        {
            onGuideClick();
        }
    }

    /// <summary>
    /// A tap anywhere reads a talk row or answers a screen-click row of the group/step guide.
    /// </summary>
    private void OnScreenTriggerClick()
    {
        if (onClick != null)
        {
            // Tells the two layouts apart by the talk box's own activeSelf, which SetTalk turns on
            // and SetScreenClick turns off.
            onClick(m_talk.gameObject.activeSelf ? GuideType.Talk : GuideType.ScreenClick);
        }
    }

    public void  ShowTalkingPanel()
    {

        // Swaps the mask and hand for the talking panel and its background button.
        // HideTalkingPanel and ShowMaskAndHand reverse this.
        m_hande.gameObject.SetActive(false);
        m_mask.gameObject.SetActive(false);

        m_talkingPanel.SetActive(true);
        m_bgBtn.SetActive(true);
    
    }

    public void  HideTalkingPanel()
    {
        m_hande.gameObject.SetActive(true);
        m_mask.gameObject.SetActive(true);

        m_bgBtn.SetActive(false);
        m_talkingPanel.SetActive(false);
    }

    public void ShowMaskAndHand()
    {
        m_hande.gameObject.SetActive(true);
        m_mask.gameObject.SetActive(true);

        m_talkingPanel.SetActive(false);
        m_bgBtn.SetActive(false);

    }

    public void OnClickBgBtn()
    {
        Debug.Log("OnClickBgBtn");
        // Returns to mask and hand only while step 8 or step 11 is current and not yet done; any
        // other tap just logs.
        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_8 && !PlayerGuideControler.IsStepDone(eGuideStep.STEP_8))
        {
            ShowMaskAndHand();
        }

        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_11 && !PlayerGuideControler.IsStepDone(eGuideStep.STEP_11))
        {
            ShowMaskAndHand();
        }

    }
    #endregion
}
