/*
 * Shows a reward popup built from a list of WealthData, one item icon per entry, under the top UI
 * root. One instance is created lazily through CreateInstance and reused after that. Its icon list
 * only grows, and unused icons are hidden. Closing hides the popup, runs the one-shot onClose
 * callback, fades to another scene when in battle, and refreshes the bottom menu when the
 * avatar-choice panel is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_CongratulationsToGet : MonoBehaviour
{
    // Singleton
    private static UI_CongratulationsToGet Instance = null;
    /// <summary>
    /// Reading this property creates the popup on first use, so every static entry point goes
    /// through it rather than through Instance directly.
    /// </summary>
    private static UI_CongratulationsToGet CreateInstance
    {
        get
        {
            if (null == Instance)
            {
                Instance = Object.Instantiate(SingletonBehaviour<UI_Manager>.Instance.m_congratulationToGetSource).GetComponent<UI_CongratulationsToGet>();
                UI_Manager.AddToTopRoot(Instance.transform);
            }

            return Instance;
        }
    }

    public GameObject m_itemEffectPrefab;
    public GameObject m_mainEffect;
    public Transform m_effectsParents;

    List<GameObject> itemEffects = new List<GameObject>();
    List<int> itemEffectIndices = new List<int>();

    public UI_TweenGroup m_tweenGroup;

    public GameObject m_itemIconPrefab;
    public UIGrid m_itemsGrid;

    private List<UI_ItemIcon> items;

    public UnityEngine.Events.UnityAction onClose		= null;

    private static UnityEngine.Events.UnityAction<int>	_closeAction;
    private static ScreenFadeController.OnFadeFinish	_onSceneSwitchCall;

    public void OnClose()
    {
        this.gameObject.SetActive(false);
		CreateInstance.m_mainEffect.gameObject.SetActive(false);
		
		if (null != onClose)
		{
			onClose();
			// Clearing the callback after it runs means each registration fires at most once.
			onClose	= null;
		}

        if (SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene)
        {
			// In a battle scene, closing fades the screen out and then loads PreloadSceneData(4).
			SingletonBehaviour<ScreenFadeController>.Instance.FadeScene(true, () =>
			{
				SingletonBehaviour<SceneSwitch>.Instance.ChangeScene(new PreloadSceneData(4));
			});
        }

		if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
		{
			UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel).Refresh();
		}
    }

    /// <summary>
    /// The argument is used as an index into items, and the icon at that index is hidden.
    /// </summary>
    private static void OnEffectFinished(int iUseless)
    {
        CreateInstance.items[iUseless].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the popup and its main effect with one icon per reward; icons are made from
    /// m_itemIconPrefab under the grid when more are needed, and entries beyond the list count
    /// are hidden.
    /// </summary>
    public static void Popup(List<WealthData> itemAndNumbers)
    {
        CreateInstance.gameObject.SetActive(true);
        CreateInstance.m_mainEffect.SetActive(true);
        if (null == CreateInstance.items)
        {
            CreateInstance.items = new List<UI_ItemIcon>();
        }
        // New icons are added only until the pool is as large as the list; the pool never shrinks,
        // and the loop below hides the extra icons.
        while (CreateInstance.items.Count < itemAndNumbers.Count)
        {
            GameObject icon = Object.Instantiate(CreateInstance.m_itemIconPrefab) as GameObject;
            // Parenting the icon under the grid places it among the grid's children.
            icon.transform.parent = CreateInstance.m_itemsGrid.transform;
            CreateInstance.items.Add(icon.GetComponent<UI_ItemIcon>());
        }
        for (int i = 0; i < itemAndNumbers.Count; i++)
        {
			// Set item icon
            CreateInstance.items[i].OtherFill(itemAndNumbers[i]);
            CreateInstance.items[i].IconName        = CommonFunc.GetWealthIconName(itemAndNumbers[i].m_type, itemAndNumbers[i].m_id);
            CreateInstance.items[i].isButton            = false;
			CreateInstance.items[i].CornerText	= string.Empty;
			CreateInstance.items[i].CountText	= itemAndNumbers[i].m_number.ToString();
            CreateInstance.items[i].UseItemTips(itemAndNumbers[i].m_type, itemAndNumbers[i].m_id);
            CreateInstance.items[i].gameObject.SetActive(true);
        }
        for (int i = itemAndNumbers.Count; i < CreateInstance.items.Count; i++)
        {
            CreateInstance.items[i].gameObject.SetActive(false);
        }
    }
}
