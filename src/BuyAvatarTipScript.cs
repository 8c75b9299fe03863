/*
 * Shows a confirmation popup before a character is bought. ShowTip creates it under the top root
 * and fills the sprite, name text and price from the character's AvatarBasic row. Unless the
 * current node is PointOutView, it saves that node in m_node and switches to BuyAvatarTip, then
 * records the popup in m_single and sets ISSHOWTIP. The yes and no buttons run the buy or exit
 * callback and then call Hide. Hide forces the node to MainMenu and plays the tween in reverse,
 * and the tweener calls HideCurrent by name when it finishes.
 */
using UnityEngine;
using UnityEngine.Events;

public class BuyAvatarTipScript : MonoBehaviour
{
    /// <summary>
    /// Holds the node that was current before the tip opened. It is set only when ShowTip switches
    /// the node, and Hide resets it to None.
    /// </summary>
    public static NodeType m_node;
    public static bool ISSHOWTIP = false;

    /// <summary>
    /// Set by Hide so that further clicks during the closing tween do nothing.
    /// </summary>
    private bool m_isHide;
    private UnityEngine.Events.UnityAction m_buyCallback;
    private UnityEngine.Events.UnityAction m_exitCallback;

    public static BuyAvatarTipScript m_single;

    [SerializeField]
    private UILabel mshuju;
    [SerializeField]
    private UILabel mdiamond;
    [SerializeField]
    private UISprite img;
    [SerializeField]
    private GameObject nobd;
    [SerializeField]
    private UIButton yesbtn;
    [SerializeField]
    private UIButton nobtn;

    [SerializeField]
    private UI_TweenGroup m_tweenGroup;
    public UnityAction buyCallback
    {
        set { m_buyCallback = value; }
    }

    public UnityAction exitCallback
    {
        set { m_exitCallback = value; }
    }
    void Awake()
    {
        EventDelegate.Add(yesbtn.onClick, OnYesButtonClick);
        EventDelegate.Add(nobtn.onClick, OnCancelButtonClick);
    }
    void OnYesButtonClick()
    {
        if (m_isHide) return;
        if (m_buyCallback != null)
        {
            m_buyCallback();
        }
        Hide(this);
    }
    public void OnCancelButtonClick()
    {
        if (m_isHide) return;
        if (m_exitCallback != null)
        {
            m_exitCallback();
        }
        Hide(this);
    }
    public static BuyAvatarTipScript ShowTip(int avatarID)
    {
        // With no prefab, ShowTip returns null and changes no state.
        if (null == SingletonBehaviour<UI_Manager>.Instance.m_BuyAvatarTip)
        {
            return null;
        }

        //替换节点，等关闭购买提示时候，就会回到原来的节点
        if (SingletonBehaviour<DataPool>.Instance.m_currentNode != NodeType.PointOutView)
        {
            m_node = SingletonBehaviour<DataPool>.Instance.m_currentNode;
            SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.BuyAvatarTip;
        }
        UI_QuataNexStorePanel.HideMenuEffShow(true);
        BuyAvatarTipScript buyAvatarTipScript = (Object.Instantiate(SingletonBehaviour<UI_Manager>.Instance.m_BuyAvatarTip) as GameObject).GetComponent<BuyAvatarTipScript>();
        UI_Manager.AddToTopRoot(buyAvatarTipScript.transform);

        SheetManager.AvatarBasicRow data = SheetManager.AvatarBasic.FindByID(avatarID);

        buyAvatarTipScript.img.spriteName = data.ResName;

        // Hides every child of nobd, then shows child avatarID - 1, so IDs count from 1 and the
        // child order must match them. For example, avatarID 3 shows child 2, and an ID above the
        // child count throws.
        for (int i = 0, max = buyAvatarTipScript.nobd.transform.childCount; i < max; ++i)
        {
            buyAvatarTipScript.nobd.transform.GetChild(i).gameObject.SetActive(false);
        }
        buyAvatarTipScript.nobd.transform.GetChild(avatarID - 1).gameObject.SetActive(true);

        int cost = data.BuyPrice;
        int type = data.BuyType;
        // BuyType 0 is gold, 1 diamonds and any other value real money.
        string unit = (type == 0) ? "金币" : ((type == 1) ? "钻石" : "元");
        // For type 2 the sentence keeps a blank gap and the price goes in the separate mdiamond
        // label. Other types put the price inside the sentence and clear mdiamond.
        if (type == 2)
        {

            buyAvatarTipScript.mshuju.text = string.Format("当前人物未购买，是否花费                  购买{0}？", data.Name);
            buyAvatarTipScript.mdiamond.text = cost.ToString() + unit;
        }
        else
        {
            buyAvatarTipScript.mshuju.text = string.Format("当前人物未购买，是否花费{0}{1}购买{2}？", cost.ToString(), unit, data.Name);
            buyAvatarTipScript.mdiamond.text = string.Empty;
        }

        // Overwrites any earlier tip reference; HideCurrent later destroys whatever this holds.
        m_single = buyAvatarTipScript;
        ISSHOWTIP = true;
        return buyAvatarTipScript;
    }

    public static void Hide(BuyAvatarTipScript scripte)
    {
        // The node is set even when scripte is null, and m_node is cleared rather than used to
        // return to the earlier node.
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.MainMenu; //强制切入主界面

        m_node = NodeType.None;
        if (null == scripte)
        {
            return;
        }
        ISSHOWTIP = false;
        // NGUI sends a message by method name to the eventReceiver object when the tween ends,
        // which is how the private HideCurrent is reached.
        scripte.m_tweenGroup.GetTweener(0).callWhenFinished = "HideCurrent";
        scripte.m_tweenGroup.GetTweener(0).eventReceiver = scripte.gameObject;
        scripte.m_tweenGroup.PlayReverse();

        scripte.m_isHide = true;
    }

    private void HideCurrent()
    {
        // Destroys the tip held in m_single at that moment, which is the one most recently created
        // by ShowTip.
        Destroy(m_single.gameObject);
        m_single = null;
    }
}
