/*
 * Plays a sequence of drama rows for one chapter, difficulty and round on an animated dialog
 * panel. OpenDramaSystemDialog gets the panel from UI_Manager, and RefreshData loads the rows and
 * picks dialog or NPC mode from the first row's craft_type. In dialog mode each row runs a
 * three-step animation chain driven by EventTimer. The init flag blocks clicks while a chain runs,
 * and m_CurrentDramaNo advances only when the chain finishes. Once clicks pass the last row, the
 * panel animates out, destroys itself and reports the end to BattleManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI__Drama_System.
/// </summary>
public class UI_DramaSystem : UI_BasePanel
{
	/// <summary>
	/// Its "UIActiveWidget" child holds the cached widgets, and its parent is the object that
	/// slides and transforms on entry and exit.
	/// </summary>
	public Transform DialogRoot;
	/// <summary>
	/// Entry runs TweenTransform from A to B, and the exit runs it back from B to A.
	/// </summary>
	public Transform ScaleAndRotationA;
	public Transform ScaleAndRotationB;

	private UISprite m_DialogSpt_HeroPic;
	private UISprite m_DialogSpt_HeroSpecial;
	private UILabel m_DialogLbl_AllDes;
	private UILabel m_DialogLbl_HeroName;
	private Transform m_DialogContent;

	/// <summary>
	/// Rows for the current sequence, and the index of the next row to show; the index is reset to
	/// 0 on load and on every end path.
	/// </summary>
	private List<SheetManager.DramaRow> m_DramaTempList;
	private int m_CurrentDramaNo;
	private int m_DramaTempListCount;
	/// <summary>
	/// True while an entry, row or exit animation runs; while it is true, dialog clicks are
	/// ignored.
	/// </summary>
	private bool init;

	public override void Hide ()
	{
		gameObject.SetActive (false);
	}
	
	public override void Show ()
	{
		gameObject.SetActive (true);
		init = false;
        
	}
	
	public override void Refresh ()
	{
	}
	
	private void ConfigUIActiveWidget ()
	{
		// These paths must exist under DialogRoot. They are looked up once, from Awake.
		m_DialogSpt_HeroPic = DialogRoot.FindChild ("UIActiveWidget").FindChild ("SptNpcPic").GetComponent<UISprite> ();
		m_DialogSpt_HeroSpecial = DialogRoot.FindChild ("UIActiveWidget").FindChild ("SptEffect").GetComponent<UISprite> ();
		m_DialogLbl_AllDes = DialogRoot.FindChild ("UIActiveWidget").FindChild ("LblChatContentDes").GetComponent<UILabel> ();
		m_DialogLbl_HeroName = DialogRoot.FindChild ("UIActiveWidget").FindChild ("LblChatNpcName").GetComponent<UILabel> ();
	}
	
    public static void OpenDramaSystemDialog(int ChapterNo, int difficulty, int Round)
    {
		UI_DramaSystem UI__DramaSystem = UI_Manager.GetPanel<UI_DramaSystem> (UI_Manager.PanelType.DramsSystemPanel);	
        UI__DramaSystem.RefreshData(ChapterNo, difficulty, Round);
	}

    /// <summary>
    /// Refreshes the drama system page.
    /// </summary>
    private void RefreshData(int ChapterNo, int Difficulty, int Round)
    {
        m_CurrentDramaNo = 0;
        m_DramaTempList = SheetManager.Drama.FindByBarrierId_BarrierDiff_ChapterProgressFlag(ChapterNo, Difficulty, Round);
        m_DramaTempListCount = m_DramaTempList.Count;

        // The first row's craft_type decides the mode for the whole sequence. Later clicks go to
        // the dialog or NPC handlers, which never re-check it.
        if (m_DramaTempList[m_CurrentDramaNo].craft_type == 1)
        {
            DialogRoot.gameObject.SetActive(true);
            RefreshDialogDramaPage(m_DramaTempList[m_CurrentDramaNo]);
        }
        else
        {
            DialogRoot.gameObject.SetActive(false);
            RefreshNpcDramaPage(m_DramaTempList[m_CurrentDramaNo]);
        }
    }

    private void RefreshDialogDramaPage(SheetManager.DramaRow row)
    {
        // The animation reads the row at m_CurrentDramaNo rather than this argument.
        RefreshDialogDramaPageAnimation0();
    }

    /// <summary>
    /// Refreshs the drama page Animation .
    /// </summary>
    private void RefreshDialogDramaPageAnimation0()
    {
        SheetManager.DramaRow mRow = m_DramaTempList[m_CurrentDramaNo];

        // Cleared again only by RefreshDialogDramaPageAnimation2 at the end of the chain.
        init = true;

        // On the first row the panel fades in over 1.2s (0.8 × 1.5). It slides from y = -400 to 0
        // while transforming A→B over 0.8s, and the content appears after 0.8s. On later rows the
        // three widgets fade out over 0.2s before their content is swapped.
        if (m_CurrentDramaNo == 0)
        {
            float mMaxTime = 0.8f;
            m_DialogSpt_HeroSpecial.gameObject.SetActive(false);
            m_DialogSpt_HeroPic.alpha = 0;
            m_DialogLbl_AllDes.alpha = 0;
            m_DialogLbl_HeroName.alpha = 0;
            gameObject.GetComponent<UIPanel>().alpha = 0;

            TweenAlpha.Begin(gameObject, mMaxTime * 1.5f, 1);
            DialogRoot.parent.localPosition = new Vector3(0, -400, 0);
            TweenTransform.Begin(DialogRoot.parent.gameObject, mMaxTime, ScaleAndRotationA, ScaleAndRotationB);
            TweenPosition.Begin(DialogRoot.parent.gameObject, mMaxTime, new Vector3(0, 0, 0), false);
            TweenTransform.Begin(gameObject, mMaxTime, ScaleAndRotationA, ScaleAndRotationB);


            EventTimer.Create(mMaxTime, RefreshDialogDramaPageAnimation1, true);
        }
        else
        {
            float mMaxTime = 0.2f;
            TweenAlpha.Begin(m_DialogSpt_HeroPic.gameObject, mMaxTime, 0);
            TweenAlpha.Begin(m_DialogLbl_AllDes.gameObject, mMaxTime, 0);
            TweenAlpha.Begin(m_DialogLbl_HeroName.gameObject, mMaxTime, 0);

            EventTimer.Create(mMaxTime, RefreshDialogDramaPageAnimation1, true);
        }

    }

    /// <summary>
    /// Refreshs the drama page Animation Done .And Show Content Animation .
    /// </summary>
    private void RefreshDialogDramaPageAnimation1()
    {
        SheetManager.DramaRow mRow = m_DramaTempList[m_CurrentDramaNo];
        float mMaxTime = 0.25f;
        // The sprite is swapped while hidden, so the new picture only shows through the fade-in
        // below.
        m_DialogSpt_HeroPic.spriteName = TranslateHeroPic(mRow.npc_pic);
        
        // Alpha is reset to 0 so every fade starts from invisible, whatever the earlier fade-out
        // left.
        m_DialogSpt_HeroPic.alpha = 0;
        
        TweenAlpha.Begin(m_DialogSpt_HeroPic.gameObject, mMaxTime, 1);

        m_DialogLbl_AllDes.text = mRow.dial;
        
        m_DialogLbl_AllDes.alpha = 0;
        TweenAlpha.Begin(m_DialogLbl_AllDes.gameObject, mMaxTime, 1);

        m_DialogLbl_HeroName.text = TranslateHeroName(mRow.npc_name);
        m_DialogLbl_HeroName.alpha = 0;
        TweenAlpha.Begin(m_DialogLbl_HeroName.gameObject, mMaxTime, 1);

        EventTimer.Create(mMaxTime, RefreshDialogDramaPageAnimation2, true);
    }

     private void RefreshDialogDramaPageAnimation2()
    {
        SheetManager.DramaRow mRow = m_DramaTempList[m_CurrentDramaNo];

        // The effect sprite shows only for rows with npc_task == 1. The entry hides it for the
        // first row.
        m_DialogSpt_HeroSpecial.gameObject.SetActive(mRow.npc_task == 1);

        // The index advances only after the chain. With 3 rows, it reaches 3 after the third row,
        // which equals the count, so the next click ends the sequence.
        m_CurrentDramaNo++;
        init = false;
    }
    /// <summary>
    /// Raises the click skip dialog next dialog event.
    /// </summary>
    private void OnClickSkipDialogNextDialog()
    {
        if (init)
            return;

        // Once every row has been shown, the click starts the exit instead of another row.
        if (m_CurrentDramaNo >= m_DramaTempListCount)
        {
            RefreshDialogEnd1();
            return;
        }

        RefreshDialogDramaPage(m_DramaTempList[m_CurrentDramaNo]);
    }

    /// <summary>
    /// Refreshs the drama page End.
    /// </summary>
    private void RefreshDialogEnd1()
    {
        // Stays true because the object is destroyed before it could be cleared, so clicks during
        // the exit do nothing.
        init = true;

        float mMaxTime = 0.75f;

        // The panel fades over 0.375s, while the parent transforms B→A over the full 0.75s before
        // teardown.
        TweenAlpha.Begin(gameObject, mMaxTime * 0.5f, 0);
        TweenTransform.Begin(DialogRoot.parent.gameObject, mMaxTime, ScaleAndRotationB, ScaleAndRotationA);
        EventTimer.Create(mMaxTime, RefreshDialogEnd2, true);
    }

    private void RefreshDialogEnd2()
    {
        // Unity destroys the object at the end of the frame, so the reset and the battle
        // notification below still run.
        Object.Destroy(transform.gameObject);
        m_CurrentDramaNo = 0;
        DramaEnd();
    }


    /// <summary>
    /// Refreshs the NPC drama page.
    /// </summary>
    private void RefreshNpcDramaPage(SheetManager.DramaRow row)
    {
        // NPC mode shows nothing and only moves to the next row.
        m_CurrentDramaNo++;
    }

	/// <summary>
	/// Raises the click skip drama content event.
	/// </summary>
    private void OnClickSkipNpcDrama()
    {
        // Ends the drama at once, whatever row is current.
        Object.Destroy(transform.gameObject);
        m_CurrentDramaNo = 0;
        DramaEnd();
    }
	
	/// <summary>
	/// Raises the click skip dialog next dialog event.
	/// </summary>
    private void OnClickSkipNpcNextDialog()
    {
        // Same end check as dialog mode, but with no exit animation and no init guard.
        if (m_CurrentDramaNo >= m_DramaTempListCount)
        {
            Object.Destroy(transform.gameObject);
            m_CurrentDramaNo = 0;
            DramaEnd();
            return;
        }

        RefreshNpcDramaPage(m_DramaTempList[m_CurrentDramaNo]);
    }

    private static void DramaEnd()
    {
        // Hands control back to the battle once the drama is over.
        BattleManager.Instance.DramaShowEnd();
    }

    /// <summary>
    /// Translates the hero pic.
    /// </summary>
    private string TranslateHeroPic(string name)
    {
        // Only "NpcHead_Dynamic" is replaced, using the first chosen avatar ID for the current
        // battle type; other names pass through. For example, BossCombat with
        // ChoiceBossAvatarIDs[0] == 3 gives "NpcName_aigeshi". Other battle types leave mNo at 0,
        // which logs an error and returns null.
        if (name == "NpcHead_Dynamic")
        {
            int mNo = 0;
            switch (BattleManager.Instance.Battle_type)
            {
                case BattleManager.CombatType.BossCombat: mNo = DataPool.Player.ChoiceBossAvatarIDs[0]; break;
                case BattleManager.CombatType.DrameCombat: mNo = DataPool.Player.ChoicePlayAvatarIDs[0]; break;
                case BattleManager.CombatType.EndlessCombat: mNo = DataPool.Player.ChoiceLimitAvatarIDs[0]; break;
            }

            if (mNo == 1)
            {
                return "NpcName_kapo";
            }
            else if (mNo == 2)
            {
                return "NpcName_aluoyi";
            }
            else if (mNo == 3)
            {
                return "NpcName_aigeshi";
            }
            else if (mNo == 4)
            {
                return "NpcName_ruifu";
            }
            else if (mNo == 5)
            {
                return "NpcName_zhanshuai";
            }
            else
            {
                GlobalDebug.LogError("No The Name Hero When Set Hero Image !!!");
                return null;
            }
        }
        else
        {
            return name;
        }
    }

    private string TranslateHeroName(string name)
    {
        // Uses the same ID mapping as TranslateHeroPic but returns display names, so IDs 1–5 must
        // stay in the same order in both methods.
        if (name == "NpcName_Dynamic")
        {
            int mNo = 0;
            switch (BattleManager.Instance.Battle_type)
            {
                case BattleManager.CombatType.BossCombat: mNo = DataPool.Player.ChoiceBossAvatarIDs[0]; break;
                case BattleManager.CombatType.DrameCombat: mNo = DataPool.Player.ChoicePlayAvatarIDs[0]; break;
                case BattleManager.CombatType.EndlessCombat: mNo = DataPool.Player.ChoiceLimitAvatarIDs[0]; break;
            }

            if (mNo == 1)
            {
                return "卡魄";
            }
            else if (mNo == 2)
            {
                return "阿罗伊";
            }
            else if (mNo == 3)
            {
                return "埃戈士";
            }
            else if (mNo == 4)
            {
                return "锐夫";
            }
            else if (mNo == 5)
            {
                return "战帅";
            }
            else
            {
                GlobalDebug.LogError("No The Name Hero When Set Hero Name !!!");
                return null;
            }
        }
        else
        {
            return name;         
        }
    }

    void Awake()
    {
        // Caches the widgets before any RefreshData call can use them.
        ConfigUIActiveWidget();
    }
}
