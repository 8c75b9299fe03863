/*
 * Shows a gift-purchase popup and tracks the live one in Instance. Show returns null when
 * IsGiftEmpty reports 1 for gift s_type or when the prefab is missing. Otherwise it sets
 * DataPool's current node to GiftView, creates the panel under the base UI root, loads its icon
 * and stores it. Awake wires the buy and return buttons: buy first calls BuyGiftByID(s_type), then
 * each button runs its optional callback and calls Hide. Hide plays the tween in reverse, destroys
 * the panel when the first tweener finishes, and sets m_isDestroy so clicks during the closing
 * tween are ignored.
 */
using UnityEngine;
using System.Collections;
using VeldaRel.ArmourWarrior.UI;

public class ADimeGiftPanel : MonoBehaviour
{
    /// <summary>
    /// Set by Hide; both button handlers return early on it, so a second click while the panel
    /// fades out neither buys again nor calls Hide again.
    /// </summary>
    private bool m_isDestroy = false;
    /// <summary>
    /// Holds the panel most recently created by Show; Hide clears it.
    /// </summary>
    private static ADimeGiftPanel m_single;

    static int s_type = 6;
    [SerializeField]
    private UI_TweenGroup m_tweenGroup;

    public UIButton buyButton;
    public UIButton returnButton;
    public UITexture icon;

    public static ADimeGiftPanel Instance
    {
        get
        {
            return m_single;
        }
    }
    public UnityEngine.Events.UnityAction buyCallback
    {
        set
        {
            m_buyCallback = value;
        }
    }
    public UnityEngine.Events.UnityAction returnCallback
    {
        set
        {
            m_returnCallback = value;
        }
    }
    /// <summary>
    /// Run by the buy handler after BuyGiftByID and before Hide; it may be null.
    /// </summary>
    public UnityEngine.Events.UnityAction m_buyCallback;
    /// <summary>
    /// Run by the return handler before Hide; it may be null.
    /// </summary>
    public UnityEngine.Events.UnityAction m_returnCallback;
    void Awake()
    {
        // s_type is also set in Awake; its initial value covers a Show call before any panel
        // has woken.
        s_type = 6;
        EventDelegate.Add(buyButton.onClick, delegate()
        {
            if (m_isDestroy) return;
            CommonFunc.BuyGiftByID(s_type);
            if (m_buyCallback != null)
                m_buyCallback();
            // Hide runs after the callback, so the callback still sees this panel as Instance.
            Hide(this);
        });
        EventDelegate.Add(returnButton.onClick, delegate()
        {
            if (m_isDestroy) return;
            if (m_returnCallback != null)
                m_returnCallback();
            Hide(this);
        });
    }
    public static ADimeGiftPanel Show()
    {
        // A result of 1 means nothing is created and the caller gets null.
        if (CommonFunc.IsGiftEmpty(s_type) == 1)
        {
            return null;
        }

        // Returning here leaves the current node unchanged, because the node is only set below.
        if (null == SingletonBehaviour<UI_Manager>.Instance.m_ADimeGiftPanlePerfab)
        {
            return null;
        }


        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.GiftView;
        GiftPakegeViewModel.RecordGiftPakegeType = GIFTPAKEGE.ONE;
        ADimeGiftPanel script = (Object.Instantiate(SingletonBehaviour<UI_Manager>.Instance.m_ADimeGiftPanlePerfab) as GameObject).GetComponent<ADimeGiftPanel>();
        UI_Manager.AddToBaseRoot(script.transform);
        script.icon.mainTexture = Resources.Load<Texture>("UI/Assets/NewPic/GiftPic5");
        // A second Show replaces Instance with the new panel, while the earlier panel stays on
        // screen until it is hidden.
        m_single = script;
        return script;
    }

    IEnumerator GetFileName()
    {
        string url = Application.streamingAssetsPath + "/GiftPic5";

        WWW asset = new WWW(url);

        yield return asset;
    }

    void Update()
    {

    }

    void OnEnable()
    {
        // Plays the opening animation each time the panel is enabled; Hide plays the same group in
        // reverse.
        m_tweenGroup.PlayForward();

    }

    public static void Hide(ADimeGiftPanel script)
    {
        ADimeGiftPanel temp = script;
        // A null argument returns at once, leaving the node and Instance untouched.
        if (null == temp)
        {
            return;
        }
        temp.m_tweenGroup.PlayReverse();
        // Destruction waits for the first tweener to finish, so the panel stays visible during the
        // reverse animation.
        EventDelegate.Add(temp.m_tweenGroup.GetTweener(0).onFinished, delegate()
        {
            Destroy(temp.gameObject);
        });

        // This is always OnlineRewordBox, whatever node was current before Show.
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.OnlineRewordBox;
        temp.m_isDestroy = true;
        // Instance is cleared at once, before the deferred Destroy runs.
        m_single = null;
    }
}
