/*
 * Loading screen panel that shows a fixed background image, one random tip matched to the player's
 * main avatar level, and a progress bar. Outside code sets m_fTotalProgress and then calls Refresh
 * to move the bar.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Net;
using ProtoCg;
using SGE;

/// <summary>
/// Loading界面
/// </summary>
public class UI_LoadingPanel : UI_BasePanel
{
    #region NGUI

    // tip文本
    public UILabel label0;    
    // 贴图
    public UITexture texture0;
    // 进度条
    public UISlider slider0;

    #endregion //NGUI

    // 进度数据
    public float m_fTotalProgress;

    private void Awake()
    {
    }

    private void Start()
    {
        DataPool.Instance.m_isChangingScene = false;
    }

    public override void Show()
    {
        Texture t = Resources.Load<Texture>("UI/Assets/Global/Images/Backgrounds/Loading0");
        texture0.mainTexture = t;

        gameObject.SetActive(true);

        //随机拿一条tips
        RandomTip();
    }

    public override void Hide()
    {     
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        // Clamping keeps the slider in 0..1, so a progress value of 1.3 shows as a full bar.
        slider0.value = Mathf.Clamp01(m_fTotalProgress);
    }

    //随机拿一条tips显示
    private void RandomTip()
    {
        SheetManager.LoadingTipsRow[] arrRow = SheetManager.LoadingTips.GetAll();
        // Stays at level 1 when the player has no main avatar.
        int major_level = 1;
        if (DataPool.Instance.playerUnit.HaveMajorAvatar())
        {
            major_level = (int)DataPool.Instance.playerUnit.GetAvatar(DataPool.Instance.playerUnit.MajorAvatarID).Level;
        }
        int cnt = arrRow.Length;
        int level_seg = 1;
        // Takes the first row whose LevelLimit is at least the level, in array order: with limits
        // 10, 20, 30, level 15 gives 20. If no row matches, level_seg stays 1.
        for (int i = 0; i < cnt; ++i)
        {
            if (major_level <= arrRow[i].LevelLimit)
            {
                level_seg = arrRow[i].LevelLimit;
                break;
            }
        }
        //找到该等级段的所有tips
        List<SheetManager.LoadingTipsRow> FindedTips = 
            SheetManager.LoadingTips.FindByLevelLimit(level_seg);
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1.
        label0.text = FindedTips[UnityEngine.Random.Range(0, FindedTips.Count)].LoadingTipsText;
    }
}
