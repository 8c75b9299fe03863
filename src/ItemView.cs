/*
 * Fills a grid of store boxes for the configured wealth type: Gold and Diamond both list every
 * store-sheet row, and Gift lists the player's gift entries that CommonFunc.IsGiftEmpty reports as
 * 0. ShowView runs from Start and can be called again to refresh. Each call first hides all grid
 * children, then reuses them by index and instantiates the prefab only when the grid has too few.
 * The gift list lives in DataPool.Player.QuataNexStoreItemsData and is filled from the unlocked
 * activity rows the first time it is found empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemView : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in ShowView; Gold and Diamond take the same path and show the same full
    /// store list.
    /// </summary>
    public WealthData.Type itemType;

    public GameObject StoreBoxPrefab;

    public UIGrid boxGrid;

    public GameObject giftSellEmpty;

    private SheetManager.StoreRow[] itemsData;

    private void Init()
    {
        giftSellEmpty.SetActive(false);
        // Hiding every child first means that when a refresh lists fewer entries than last time,
        // the surplus boxes stay hidden rather than showing stale data.
        if (boxGrid.transform.childCount != 0)
        {
            for (int i = 0; i < boxGrid.transform.childCount; i++)
            {
                boxGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        ShowView();
    }

    /// <summary>
    /// 刷新Item
    /// </summary>
    public void ShowView()
    {
        Init();
        if (itemType == WealthData.Type.Gold || itemType == WealthData.Type.Diamond)
        {
            ShowGoldItem();
        }
        else if (itemType == WealthData.Type.Gift)
        {
            ShowGiftItem();
        }
        else
        {
            Debug.LogWarning("错误类型");
            return;
        }
    }

    /// <summary>
    /// 显示道具Item
    /// </summary>
    private void ShowGoldItem()
    {
        itemsData = SheetManager.Store.GetAll();

        for (int i = 0; i < itemsData.Length; i++)
        {
            GameObject tempGameObject;
            // Child i is reused when it exists, so a grid with 3 children showing 5 rows reuses 3
            // and instantiates 2.
            if (boxGrid.transform.childCount > i)
            {
                tempGameObject = boxGrid.transform.GetChild(i).gameObject;
            }
            else
            {
                tempGameObject = Instantiate(StoreBoxPrefab) as GameObject;
                tempGameObject.transform.parent = boxGrid.transform;
                tempGameObject.transform.localScale = new Vector3(1, 1, 1);
            }
            Vector3 tempPos = tempGameObject.transform.localPosition;
            // Only z is reset to 0; x and y are left for boxGrid.Reposition to lay out.
            tempGameObject.transform.localPosition = new Vector3(tempPos.x, tempPos.y, 0);
            tempGameObject.gameObject.SetActive(true);
            tempGameObject.GetComponent<StoreBoxConfig>().SetBoxConfig((WealthData.Type)itemsData[i].commodity_type, itemsData[i].id);
        }
        // Assumes the scroll view is on this object's first child; both momentum and drag-end
        // re-run OnDrag so the effects follow scrolling.
        transform.GetChild(0).GetComponent<UIScrollView>().onMomentumMove = OnDrag;
        transform.GetChild(0).GetComponent<UIScrollView>().onDragFinished = OnDrag;
        boxGrid.Reposition();
        // Called once directly so the effect visibility is right before any scrolling happens.
        OnDrag();
    }

    /// <summary>
    /// 滑动时特效的显示
    /// </summary>
    private void OnDrag()
    {
        if (itemType == WealthData.Type.Gold || itemType == WealthData.Type.Diamond)
        {
            for (int i = 0; i < boxGrid.transform.childCount; i++)
            {
                // A box's effect (child 2 of its buy button) is shown only while its world x lies
                // within -1.1 to 1.1 inclusive, and hidden outside that band.
                if (boxGrid.transform.GetChild(i).position.x < -1.1f || boxGrid.transform.GetChild(i).position.x > 1.1f)
                {
                    boxGrid.transform.GetChild(i).GetComponent<StoreBoxConfig>().buyButton.transform.GetChild(2).gameObject.SetActive(false);
                }
                else
                {
                    boxGrid.transform.GetChild(i).GetComponent<StoreBoxConfig>().buyButton.transform.GetChild(2).gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 显示礼包Item
    /// </summary>
    private void ShowGiftItem()
    {
        // The gift list is built lazily; RefreshGiftData appends, so it runs only while the list
        // is empty to avoid duplicate entries.
        if (DataPool.Player.QuataNexStoreItemsData.Count == 0)
        {
            RefreshGiftData();
        }
        List<SecretItemData> sellGiftList = new List<SecretItemData>();
        for (int i = 0; i < DataPool.Player.QuataNexStoreItemsData.Count; i++)
        {
			// Only entries for which IsGiftEmpty returns exactly 0 are listed; any other return
			// value excludes the gift.
			if (CommonFunc.IsGiftEmpty(DataPool.Player.QuataNexStoreItemsData[i].id) == 0)
            {
                sellGiftList.Add(DataPool.Player.QuataNexStoreItemsData[i]);
            }
        }
        if (sellGiftList.Count == 0)
        {
            giftSellEmpty.SetActive(true);
            return;
        }

        // With fewer than 4 gifts the scroll view is disabled, so the short list cannot be
        // dragged.
        if (sellGiftList.Count < 4)
        {
            transform.GetChild(0).GetComponent<UIScrollView>().enabled = false;
        }

        for (int i = 0; i < sellGiftList.Count; i++)
        {
            GameObject tempGameObject;
            if (boxGrid.transform.childCount > i)
            {
                tempGameObject = boxGrid.transform.GetChild(i).gameObject;
            }
            else
            {
                tempGameObject = Instantiate(StoreBoxPrefab) as GameObject;
                tempGameObject.transform.parent = boxGrid.transform;
                tempGameObject.transform.localScale = new Vector3(1, 1, 1);
            }
            Vector3 tempPos = tempGameObject.transform.localPosition;
            tempGameObject.transform.localPosition = new Vector3(tempPos.x, tempPos.y, 0);
            tempGameObject.gameObject.SetActive(true);
            tempGameObject.GetComponent<StoreBoxConfig>().SetBoxConfig(WealthData.Type.Gift, sellGiftList[i].id);
        }
        boxGrid.Reposition();
    }

    /// <summary>
    /// 礼包是否达到限制购买次数(-1:数据访问(roseData)有误   0 :没有，既可以购买   1 :达到次数限制不能再购)
    /// </summary>
    /// <returns>The pakege empty.</returns>
    /// <param name="itemID">Item I.</param>
    public int isGiftEmpty(int itemID)
    {
        // Linear search for itemID; returns -1 when the list is empty or has no match, 1 when the
        // matched entry's isEmpty is true, otherwise 0.
        int dataInex = DataPool.Player.QuataNexStoreItemsData.Count;
        int idIndex = -1;
        for (int i = 0; i < dataInex; i++)
        {
            if (DataPool.Player.QuataNexStoreItemsData[i].id == itemID)
            {
                idIndex = i;
                break;
            }
            else if (i == dataInex - 1)
            {
                // Reached when the last element also misses, e.g. ids [5, 7] searched for 9
                // returns -1 at i = 1.
                return -1;
            }
        }
        if (idIndex == -1)
        {
            return -1;
        }
        if (DataPool.Player.QuataNexStoreItemsData[idIndex].isEmpty)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Appends one gift entry per unlocked activity row without clearing the list first.
    /// </summary>
    public static void RefreshGiftData()
    {
        var tempGifts = SheetManager.Activity.GetAll();
        List<SheetManager.ActivityRow> tempGiftsMatch = new List<SheetManager.ActivityRow>();
        for (int i = 0; i < tempGifts.Length; i++)
        {
            if (!tempGifts[i].Islock)
            {
                tempGiftsMatch.Add(tempGifts[i]);
            }
        }
        for (int i = 0; i < tempGiftsMatch.Count; i++)
        {
            // The third argument is the position among unlocked rows only, so with rows A
            // (locked), B and C, B gets 0 and C gets 1.
            DataPool.Player.QuataNexStoreItemsData.Add(new SecretItemData(WealthData.Type.Gift, tempGiftsMatch[i].ID, i, false));

        }
    }
}
