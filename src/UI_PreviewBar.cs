/*
 * Fills one preview row for a wings entry. It reads the sheet row for the list ID at level 1 and
 * shows that row's name, icon and evaluate-based colour and badge. It then picks the
 * owned/equipped indicator from the role's avatar data and the player's prepaid state. Finally it
 * lays out at most two attribute lines in a grid, pooling the row labels in collocationLabel
 * through CommonFunc.GridElementSupplement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 预览翅膀条.
/// </summary>
public class UI_PreviewBar : UI_MarkButton
{
    public GameObject NewItem;
    [Space(10)]
    public UILabel NameLabel;
    public UILabel Description;
    [Space(10)]
    public UISprite ItemSprite;
    public UISprite NameBkSprite;
    [Space(10)]
    public UIGrid AttrContent;
    [Space(10)]
    public UI_SwitchSprite wingsSprite;
    [Space(10)]
    public GameObject fiveStarBk;
    public GameObject hotBk;
    public GameObject legendBk;

    private List<UI_DotLabel> collocationLabel;
    private int currentID = 0;

    public void Set(int listID, int roleID)
    {
        // Stored before the ownership checks below, which read currentID rather than listID.
        currentID = listID;

        // The level is fixed at 1, so every preview reads the level-1 row of the entry.
        SheetManager.WingsRow row = SheetManager.Wings.FindByID_Level(listID, 1);

        NameLabel.text = row.sName;
        Color color = CommonFunc.GetEquipmentInnerGlowColor(row.iEvaluate);

        NameLabel.color = color;
        NameBkSprite.color = color;

        AvatarData data = DataPool.Player.GetAvatar(roleID);

        ItemSprite.spriteName = row.sIcon;

        // Both badges are cleared first because Set can run again on the same bar. An iEvaluate of
        // 3 shows hotBk, 4 shows legendBk, and any other value shows neither.
        hotBk.SetActive(false);
        legendBk.SetActive(false);
        if (row.iEvaluate == 3)
        {
            hotBk.SetActive(true);
        }
        else if (row.iEvaluate == 4)
        {
            legendBk.SetActive(true);
        }

        // Re-enabled here so an earlier call that hid it does not leak through. Owned and equipped
        // sets switchItem true, owned but not equipped hides it, not owned but prepaid hides it,
        // and anything else sets switchItem false.
        wingsSprite.gameObject.SetActive(true);
        if (data != null && data.CheckHaveWings(currentID))
        {
            if (data.m_equipWingsID == listID)
            {
                wingsSprite.switchItem = true;

            }
            else
            {
                wingsSprite.gameObject.SetActive(false);
            }
        }
        else if (DataPool.Player.HavePrepaidWings(currentID))
        {
            wingsSprite.gameObject.SetActive(false);
        }
        else
        {
            wingsSprite.switchItem = false;
        }

        // Only nonzero stats produce a line, added in this fixed order.
        List<string> strList = new List<string>();
        if (row.fBunsDamage != 0)
            strList.Add(string.Format("攻击：+{0}", row.fBunsDamage));
        if (row.fDodgeRate != 0)
            strList.Add(string.Format("防御：+{0}", row.fDodgeRate));
        if (row.fEHP != 0)
            strList.Add(string.Format("生命：+{0}", row.fEHP));
        if (row.fHitRate != 0)
            strList.Add(string.Format("暴击率：+{0}%", row.fHitRate));

        // Keeps the first two lines. For example, with damage, EHP and hit rate all nonzero there
        // are 3 entries, and RemoveRange(2, 1) leaves the damage and EHP lines.
        if (strList.Count > 2)
        {
            strList.RemoveRange(2, strList.Count - 2);
        }

        // The first delegate writes strList[_num] into pooled label _num, hides its icon and shows
        // it. The second delegate hides label _num. Which indices each delegate receives is
        // decided inside GridElementSupplement.
        CommonFunc.GridElementSupplement<UI_DotLabel>(strList.Count, AttrContent, NewItem, ref collocationLabel,
            delegate(int _num)
            {
                collocationLabel[_num].Text = strList[_num];
                collocationLabel[_num].HideIcon();
                collocationLabel[_num].gameObject.SetActive(true);
            },

            delegate(int _num)
            {
                collocationLabel[_num].gameObject.SetActive(false);
            }, true);
    }
}
