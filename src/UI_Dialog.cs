/*
 * Shows pop-up prompts by cloning a prefab held by UI_Manager, placing the clone under the top UI
 * root and switching child widgets on or off. The resulting layout is a plain message, an avatar
 * purchase, a skill unlock or a level-unlock condition panel. The static Show and
 * UnlockLevelPrompt methods configure each new instance and record it as Me. Awake wires the NGUI
 * buttons to handlers that run the matching callback and then call Hide unless the dialog was told
 * to stay open. Hide plays the tween group backwards, destroys the object when the first tweener
 * finishes and clears Me, while m_isInHide blocks further clicks during that fade-out.
 */
using UnityEngine;
using UnityEngine.Events;


public class UI_Dialog : MonoBehaviour
{
    /// <summary>
    /// Show enables buttons according to this value; Buy and UnLockSkill also swap the text area
    /// for the icon-and-price layout.
    /// </summary>
    public enum ButtonType
    {
        Yes,			// 只有‘是’按钮
        YesNo,			// ‘是’ 和 ‘否’ 按钮
        YesNoClose,		// ‘是’ 、‘否’、‘取消’按钮
        Buy,     //头像购买按钮
        UnLockSkill,  //解锁技能按钮
        UnLockLevel,	//解锁关卡按钮
    }

    /// <summary>
    /// Holds the most recently configured dialog: Show and UnlockLevelPrompt overwrite it with each
    /// new instance and Hide sets it to null.
    /// </summary>
    private static UI_Dialog ms_currentMe;
    public static UI_Dialog Me { get { return ms_currentMe; } }

    public UILabel m_yesButtonLable;
    [SerializeField]
    public UILabel m_content;				// 提示信息文字

    [SerializeField]
    private UIButton m_yesButton;			// ‘是’按钮 
    [SerializeField]
    private UIButton m_noButton;			// ‘否’按钮
    [SerializeField]
    private UIButton m_closeButton;			// ‘关闭’按钮
    [SerializeField]
    private UIGrid m_buttonsGrid;			// 按钮组基础的网格布局对象 

    [SerializeField]
    private UI_TweenGroup m_tweenGroup;		// 显示和隐藏的动画对象

    [SerializeField]
    public UISprite avatarIcon;
    [SerializeField]
    public UILabel avatarDis;
    [SerializeField]
    public UILabel avatarTopText;
    [SerializeField]
    public UILabel avatarBottomText;
    [SerializeField]
    public UIButton avatarBuyButton;
    public UISprite tipsBgImg;
    public UILabel costStringLabel;               // 购买按钮的文字显示

    /// <summary>
    /// Set from Show's autoDestroy argument; when true, a click runs its callback but leaves the
    /// dialog open, so the caller must call Hide itself. Only the plain-content path of Show
    /// assigns it.
    /// </summary>
    private bool m_keepAfterClicked = false;

    /// <summary>
    /// Set by Hide before the fade-out ends; every click handler returns early while it is true, so
    /// a second click during the fade-out runs no callback.
    /// </summary>
    private bool m_isInHide = false;		// true 隐藏过程中...

    /// <summary>
    /// Performs a GetComponent lookup on every read rather than storing the result.
    /// </summary>
    public UIPanel CachedPanel { get { return GetComponent<UIPanel>(); } }


    /// <summary>
    /// The write-only properties below assign these same public fields. A null callback is skipped
    /// and the dialog still hides.
    /// </summary>
    public UnityEngine.Events.UnityAction m_yesCallback;
    public UnityEngine.Events.UnityAction m_noCallback;
    public UnityEngine.Events.UnityAction m_closeCallback;
    public UnityEngine.Events.UnityAction m_avatarBuyCallBack;

    public UnityAction YesCallback { set { m_yesCallback = value; } }
    public UnityAction NoCallback { set { m_noCallback = value; } }
    public UnityAction AvatarBuyCallBack { set { m_avatarBuyCallBack = value; } }

    public UnityAction CloseCallback { set { m_closeCallback = value; } }

    /// <summary>
    /// Wires each NGUI button's onClick list to its handler once per instance, so every button
    /// referenced here must be assigned in the prefab, including ones Show later deactivates.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(m_yesButton.onClick, OnYesButtonClick);
        EventDelegate.Add(m_noButton.onClick, OnNoButtonClick);
        EventDelegate.Add(m_closeButton.onClick, OnCloseButtonClick);
        EventDelegate.Add(avatarBuyButton.onClick, OnBuyAvatarButtonClick);
    }

    /// <summary>
    /// Plays the show animation forward whenever the object becomes active; Hide later plays the
    /// same group in reverse.
    /// </summary>
    void OnEnable()
    {
        m_tweenGroup.PlayForward();
    }

    /// <summary>
    /// All four handlers follow one order: ignore the click once hiding has started, run the
    /// matching callback if set, then hide unless m_keepAfterClicked is true. Because the callback
    /// runs before Hide, Me still refers to this dialog inside it.
    /// </summary>
    private void OnYesButtonClick()
    {

        if (m_isInHide)
            return;

        if (m_yesCallback != null)
        {
            m_yesCallback();
        }

        if (!m_keepAfterClicked)
        {
            Hide(this);
        }
    }

    private void OnNoButtonClick()
    {

        if (m_isInHide)
            return;

        if (m_noCallback != null)
        {
            m_noCallback();
        }

        if (!m_keepAfterClicked)
        {
            Hide(this);
        }
    }

    private void OnCloseButtonClick()
    {

        if (m_isInHide)
            return;


        if (m_closeCallback != null)
        {
            m_closeCallback();
        }

        if (!m_keepAfterClicked)
        {
            Hide(this);
        }
    }

    // 头像购买回调
    private void OnBuyAvatarButtonClick()
    {

        if (m_isInHide)
            return;

        // This button also acts as the unlock button in UnlockLevelPrompt and as the buy button
        // for skills, so m_avatarBuyCallBack carries whichever action the caller assigned.
        if (m_avatarBuyCallBack != null)
        {
            m_avatarBuyCallBack();
        }

        if (!m_keepAfterClicked)
        {
            Hide(this);
        }
    }

    // 关卡解锁提示
    [SerializeField]
    public GameObject unLockLevelObj;
    /// <summary>
    /// Widgets of the level-unlock layout under unLockLevelObj: ull_Cost and ull_Star are the two
    /// condition rows, ull_Center supplies the position a lone row is moved to, and the labels and
    /// icon show the numbers.
    /// </summary>
    [SerializeField]
    public UILabel ull_bottomText;
    [SerializeField]
    public GameObject ull_Star;
    [SerializeField]
    public GameObject ull_Cost;
    [SerializeField]
    public Transform ull_Center;
    [SerializeField]
    public UILabel ull_StarNum;
    [SerializeField]
    public UILabel ull_CostNum;
    [SerializeField]
    public UISprite ull_CostIcon;

    /// <summary>
    /// Hides the yes/no buttons, plain text and avatar widgets, shows the close button and the buy
    /// button re-skinned with the unlock sprite, then enables condition rows by promptType. Type 1
    /// shows only the cost row, type 2 only the star row, and types 3 and 4 both rows plus a bottom
    /// note. Any other value leaves both rows hidden. Returns null without creating anything when
    /// UI_Manager holds no prefab.
    /// </summary>
    public static UI_Dialog UnlockLevelPrompt(int promptType, int needStar, int levelStar, int costDataType, int levelCost = 0)
    {
        if (null == UI_Manager.Instance.popMessage_UIPreAsset)
        {
            return null;
        }

        // Instantiate returns an Object; the cast and GetComponent rely on the prefab root
        // carrying a UI_Dialog.
        UI_Dialog rt = (Instantiate(UI_Manager.Instance.popMessage_UIPreAsset) as GameObject).GetComponent<UI_Dialog>();
        UI_Manager.AddToTopRoot(rt.transform);

        rt.tipsBgImg.spriteName = "PromptBG2";

        rt.m_yesButton.gameObject.SetActive(false);
        rt.m_noButton.gameObject.SetActive(false);
        rt.m_closeButton.gameObject.SetActive(true);

        rt.avatarBuyButton.gameObject.SetActive(true);
        rt.avatarBuyButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "ButtonJieSuo";

        // All content widgets start hidden here; the branches below re-enable only what the chosen
        // promptType needs.
        rt.m_content.gameObject.SetActive(false);
        rt.avatarIcon.transform.parent.gameObject.SetActive(false);

        rt.avatarDis.gameObject.SetActive(false);
        rt.avatarTopText.gameObject.SetActive(false);
        rt.avatarBottomText.gameObject.SetActive(false);

        rt.costStringLabel.transform.parent.gameObject.SetActive(false);

        rt.unLockLevelObj.SetActive(true);

        rt.ull_Cost.SetActive(false);
        rt.ull_Star.SetActive(false);
        rt.ull_bottomText.gameObject.SetActive(false);

        // With levelStar of 100 or more, the third child of the star row is moved to x = 116 while
        // keeping its y and z; below 100 it keeps its prefab position. This runs even when the
        // star row ends up hidden.
        if(levelStar >= 100)
        {
            var starX = rt.ull_Star.transform.GetChild(2).transform;
            Vector3 tempPos = starX.localPosition;
            tempPos.Set(116f, starX.localPosition.y, starX.localPosition.z);
            starX.localPosition = tempPos;
        }

        // A lone row is moved to ull_Center; types 3 and 4 leave both rows at their prefab
        // positions.
        if (promptType == 1)
        {
            rt.ull_Cost.SetActive(true);
            rt.ull_Cost.transform.localPosition = rt.ull_Center.localPosition;
            // costDataType 0 selects the gold icon and every other value selects the diamond icon.
            // The same sprite is written to child 1 of costStringLabel's parent so the buy
            // button's price display matches the row.
            if (costDataType == 0)
            {
                rt.ull_CostIcon.spriteName = "IconGold";
                rt.costStringLabel.transform.parent.GetChild(1).GetComponent<UISprite>().spriteName = "IconGold";
            }
            else
            {
                rt.ull_CostIcon.spriteName = "IconDiamond";
                rt.costStringLabel.transform.parent.GetChild(1).GetComponent<UISprite>().spriteName = "IconDiamond";
            }

            rt.costStringLabel.transform.parent.gameObject.SetActive(true);
            // levelCost defaults to 0, so a caller that omits it shows a price of 0.
            rt.costStringLabel.text = levelCost.ToString();
            rt.ull_CostNum.text = levelCost.ToString();
        }
        else if (promptType == 2)
        {
            rt.ull_Star.SetActive(true);
            rt.ull_Star.transform.localPosition = rt.ull_Center.localPosition;
            // Shows current stars over required stars, for example levelStar 12 and needStar 30
            // give "12/30".
            rt.ull_StarNum.text = string.Format("{0}/{1}", levelStar, needStar);
        }
        else if (promptType == 3)
        {
            // Same cost setup as type 1 plus the star row, but neither row is recentred; the
            // bottom note states that both conditions must be met.
            rt.ull_Cost.SetActive(true);

            if (costDataType == 0)
            {
                rt.ull_CostIcon.spriteName = "IconGold";
                rt.costStringLabel.transform.parent.GetChild(1).GetComponent<UISprite>().spriteName = "IconGold";
            }
            else
            {
                rt.ull_CostIcon.spriteName = "IconDiamond";
                rt.costStringLabel.transform.parent.GetChild(1).GetComponent<UISprite>().spriteName = "IconDiamond";
            }

            rt.costStringLabel.transform.parent.gameObject.SetActive(true);
            rt.costStringLabel.text = levelCost.ToString();
            rt.ull_CostNum.text = levelCost.ToString();

            rt.ull_Star.SetActive(true);
            rt.ull_StarNum.text = string.Format("{0}/{1}", levelStar, needStar);
            rt.ull_bottomText.gameObject.SetActive(true);
            rt.ull_bottomText.text = "以上2种条件必须都满足才可解锁该关卡";
        }
        else if (promptType == 4)
        {
            // Identical to type 3 except for the bottom note, which says meeting either condition
            // is enough.
            rt.ull_Cost.SetActive(true);
            if (costDataType == 0)
            {
                rt.ull_CostIcon.spriteName = "IconGold";
                rt.costStringLabel.transform.parent.GetChild(1).GetComponent<UISprite>().spriteName = "IconGold";
            }
            else
            {
                rt.ull_CostIcon.spriteName = "IconDiamond";
                rt.costStringLabel.transform.parent.GetChild(1).GetComponent<UISprite>().spriteName = "IconDiamond";
            }

            rt.costStringLabel.transform.parent.gameObject.SetActive(true);
            rt.costStringLabel.text = levelCost.ToString();
            rt.ull_CostNum.text = levelCost.ToString();

            rt.ull_Star.SetActive(true);
            rt.ull_StarNum.text = string.Format("{0}/{1}", levelStar, needStar);
            rt.ull_bottomText.gameObject.SetActive(true);
            rt.ull_bottomText.text = "以上2种条件满足任何一个都可解锁该关卡";
        }

        // m_keepAfterClicked stays false on this path, so any button click hides the dialog.
        ms_currentMe = rt;
        return rt;
    }

    /// <summary>
    /// Looks up a template through CommonFunc.getCN and fills it. Type 1 formats paramString into
    /// it; type 2 uses levelStar then needStar; types 3 and 4 use levelStar, needStar and
    /// paramString in that order. Unknown types return an empty string.
    /// </summary>
    private static string GetStringByType(int promptType, int needStar, int levelStar, string paramString = "")
    {
        string str = string.Empty;
        switch (promptType)
        {
            case 1:
                str = CommonFunc.getCN("UnlockPromptContent1");
                str = string.Format(str, paramString);
                break;
            case 2:
                str = CommonFunc.getCN("UnlockPromptContent2");
                str = string.Format(str, levelStar, needStar);
                break;
            case 3:
                str = CommonFunc.getCN("UnlockPromptContent3");
                str = string.Format(str, levelStar, needStar, paramString);
                break;
            case 4:
                str = CommonFunc.getCN("UnlockPromptContent4");
                str = string.Format(str, levelStar, needStar, paramString);
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// 显示一个消息提示框
    /// </summary>
    /// <param name="content">提示文本</param>
    /// <param name="buttonType">按钮类型</param>
    /// <param name="autoDestroy">点击按钮以后是否保留窗口</param>
    public static UI_Dialog Show(string content, ButtonType buttonType, bool autoDestroy = false, int avatarID = 0)
    {
        // Clones the prefab under the top root, resets the layout to the plain-text form and
        // enables buttons per buttonType. Buy with a non-zero avatarID and UnLockSkill take
        // early-return branches that fill an icon layout from sheet rows. Every other case,
        // including Buy with avatarID 0, sets the content text, applies autoDestroy and
        // repositions the button grid.
        if (null == UI_Manager.Instance.popMessage_UIPreAsset)
        {
            return null;
        }

        UI_Dialog rt = (Instantiate(UI_Manager.Instance.popMessage_UIPreAsset) as GameObject).GetComponent<UI_Dialog>();
        UI_Manager.AddToTopRoot(rt.transform);

        rt.tipsBgImg.spriteName = "PromptBG2";
        rt.m_content.gameObject.SetActive(true);

        rt.avatarIcon.transform.parent.gameObject.SetActive(false);
        rt.unLockLevelObj.SetActive(false);

        rt.avatarDis.gameObject.SetActive(false);
        rt.avatarTopText.gameObject.SetActive(false);
        rt.avatarBottomText.gameObject.SetActive(false);

        rt.costStringLabel.transform.parent.gameObject.SetActive(false);

        // Values with no case here, such as UnLockLevel, leave the buttons in their prefab state.
        switch (buttonType)
        {
            case ButtonType.Yes:
                rt.m_yesButton.gameObject.SetActive(true);
                rt.m_noButton.gameObject.SetActive(false);
                rt.m_closeButton.gameObject.SetActive(false);
                rt.avatarBuyButton.gameObject.SetActive(false);               //if show for buy
                break;
            case ButtonType.YesNo:
                rt.m_yesButton.gameObject.SetActive(true);
                rt.m_noButton.gameObject.SetActive(true);
                rt.m_closeButton.gameObject.SetActive(false);
                rt.avatarBuyButton.gameObject.SetActive(false);               //if show for buy
                break;
            case ButtonType.YesNoClose:
                rt.m_yesButton.gameObject.SetActive(true);
                rt.m_noButton.gameObject.SetActive(true);
                rt.m_closeButton.gameObject.SetActive(true);
                rt.avatarBuyButton.gameObject.SetActive(false);               //if show for buy
                break;
            case ButtonType.Buy:
                rt.m_yesButton.gameObject.SetActive(false);
                rt.m_noButton.gameObject.SetActive(false);
                rt.m_closeButton.gameObject.SetActive(true);
                rt.avatarBuyButton.gameObject.SetActive(true);
                rt.avatarBuyButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "ButtonBuy";
                break;
            case ButtonType.UnLockSkill:
                rt.m_yesButton.gameObject.SetActive(false);
                rt.m_noButton.gameObject.SetActive(false);
                rt.m_closeButton.gameObject.SetActive(true);
                rt.avatarBuyButton.gameObject.SetActive(true);
                rt.avatarBuyButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "ButtonBuy";
                break;
        }

        // avatarID serves as the sheet ID: an avatar row for Buy, and a skill row for UnLockSkill,
        // where it is looked up even when 0.
        if (avatarID != 0 && buttonType == ButtonType.Buy)
        {
            // 英雄皮肤需要根据需求个性显示
            rt.m_content.gameObject.SetActive(false);
            rt.avatarIcon.transform.parent.gameObject.SetActive(true);

            rt.avatarDis.gameObject.SetActive(true);
            rt.avatarTopText.gameObject.SetActive(true);
            rt.avatarBottomText.gameObject.SetActive(true);
            rt.tipsBgImg.spriteName = "WeaponFrame";

            // The row is dereferenced directly, so avatarID must exist in the avatar sheet.
            var avaRow = SheetManager.AvatarBasic.FindByID(avatarID);

            rt.avatarIcon.spriteName = avaRow.ResName;
            rt.avatarDis.text = avaRow.Story;

            string uintStr;
            // BuyType 0, 1 and 2 map to fixed unit words; any other value gets a generic word.
            if (avaRow.BuyType == 0) //gold
            {
                uintStr = "金币";
            }
            else if (avaRow.BuyType == 1)
            { //diamond
                uintStr = "钻石";
            }
            else if (avaRow.BuyType == 2)
            { //rmb
                uintStr = "元";
            }
            else
            { //其它类型 暂时不会用到 
                uintStr = "其他";
            }

            // For BuyType 2 the price goes in avatarTopText and the bottom sentence keeps a run of
            // spaces where that label sits. Other types hide the top label and put the price
            // inline; for example, BuyPrice 50 with BuyType 0 puts "50" and the gold unit word
            // into the sentence.
            if (avaRow.BuyType == 2)
            {
                rt.avatarBottomText.text = "当前角色未购买 是否花费               购买";
                rt.avatarTopText.text = avaRow.BuyPrice.ToString() + uintStr;
            }
            else
            {
                rt.avatarTopText.gameObject.SetActive(false);
                rt.avatarBottomText.text = string.Format("当前角色未购买 是否花费{0}{1}购买", avaRow.BuyPrice, uintStr);
            }

            // This early return skips the content text, m_keepAfterClicked and the grid
            // reposition, so autoDestroy has no effect here and a click always hides the dialog.
            ms_currentMe = rt;
            return rt;
        }
        else if (buttonType == ButtonType.UnLockSkill)
        {
            rt.m_content.gameObject.SetActive(false);
            rt.avatarIcon.transform.parent.gameObject.SetActive(true);

            rt.avatarDis.gameObject.SetActive(true);
            rt.avatarTopText.gameObject.SetActive(true);
            rt.avatarBottomText.gameObject.SetActive(true);
            rt.tipsBgImg.spriteName = "WeaponFrame";

            // Same layout as the avatar branch, but read from the skill sheet; SkillName fills
            // both the icon sprite and the description label.
            var skillRow = SheetManager.SkillProp.FindByID(avatarID);

            rt.avatarIcon.spriteName = skillRow.SkillName;
            rt.avatarDis.text = skillRow.SkillName;

            rt.avatarTopText.gameObject.SetActive(false);           //没有上部显示信息

            string uintStr;
            if (skillRow.buySkillType == 0) //gold
            {
                uintStr = "金币";
            }
            else if (skillRow.buySkillType == 1)
            { //diamond
                uintStr = "钻石";
            }
            else if (skillRow.buySkillType == 2)
            { //rmb
                uintStr = "元";
            }
            else
            { //其它类型 暂时不会用到 
                uintStr = "其他";
            }

            // The amount shown is the skill's unlock price.
            rt.avatarBottomText.text = string.Format("当前技能未购买 是否花费{0}{1}购买", skillRow.buySkillNumber, uintStr);


            // As in the avatar branch, autoDestroy is ignored and the grid is not repositioned.
            ms_currentMe = rt;
            return rt;
        }

        // Turns each literal backslash followed by n into a real line break, so escaped text from
        // data shows on separate lines.
        rt.m_content.text = content.Replace("\\n", "\n");
        // Stored as given: true keeps the dialog open after a click.
        rt.m_keepAfterClicked = autoDestroy;
        // Re-lays out the grid so only the buttons left active by the switch above are spaced.
        rt.m_buttonsGrid.Reposition();
        ms_currentMe = rt;
        return rt;
    }

    /// <summary>
    /// Plays the tween group backwards and, when its first tweener finishes, destroys the dialog's
    /// GameObject; a null view is ignored.
    /// </summary>
    public static void Hide(UI_Dialog view)
    {
        UI_Dialog defView = view;

        if (null == defView)
        {
            return;
        }

        defView.m_tweenGroup.PlayReverse();
        EventDelegate.Add(defView.m_tweenGroup.GetTweener(0).onFinished, delegate
        {
            Destroy(defView.gameObject);
        });

        // Set after scheduling destruction so the click handlers ignore input during the fade-out.
        defView.m_isInHide = true;

        // Cleared whether or not view is the dialog Me currently points to.
        ms_currentMe = null;
    }

}
