/*
 * Sets up the main menu when its scene starts. It reopens the panel recorded in DataPool's
 * back-to-menu type and switches background music to the menu track. It also schedules the fade-in
 * and may show a gift popup, depending on which screen led here. Finally it resets DataPool's
 * return fields, so the next entry defaults to the avatar choice view.
 */
using UnityEngine;

public class SceneMainMenu : MonoBehaviour
{
	/// <summary>
	/// Static, so the fade callback is built on the first visit and the same delegate is passed to
	/// EventTimer on every later visit.
	/// </summary>
	static UnityEngine.Events.UnityAction eventAction;

	void Awake()
	{
		// Restores normal time scale in Awake, so it holds before any Start in the scene runs.
		Time.timeScale = 1.0f;
	}

	void Start()
	{
		InitSceneObjects();
		SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene = false;
		BattleManager.Instance.isBattle = false;
		if (AudioManager.CheckMusicOnPlaying((int)BackgroundType.Menu) == false)
		{
			AudioManager.Play((int)BackgroundType.Menu);
		}

		if (AudioManager.CheckMusicOnPlaying((int)BackgroundType.SoloBossCave) == true)
		{
			AudioManager.StopMusic((int)BackgroundType.SoloBossCave);
		}

		// Stops every music index from CaveLvl1 to CaveLvl5 inclusive, including any values that
		// lie between them.
		int beginIndex = (int)BackgroundType.CaveLvl1;
		int endIndex = (int)BackgroundType.CaveLvl5;
		for (int i = beginIndex; i <= endIndex; i++)
		{
			AudioManager.StopMusic(i);
		}


		float delay = 0.5f;
		if (eventAction == null)
		{
			eventAction = () =>
			{
				SingletonBehaviour<ScreenFadeController>.Instance.FadeScene(false);
				
			};
		}
		EventTimer.Create(delay, eventAction);

		SingletonBehaviour<UI_ScreenMask>.Instance.enabled = true;
		
		// Persistence work starts for every login type except Youke.
		if (SingletonBehaviour<DataPool>.Instance.m_TencentLoginType != DataPool.TencentLoginType.Youke)
		{
			SingletonBehaviour<DataPersistence>.Instance.StartWork();
		}

		// Coming from the login menu always shows a popup. Coming from clearing shows one unless
		// the return target is level choice.
		if(SingletonBehaviour<DataPool>.Instance.FromUI == NodeType.LoginMenu)
		{
			UI_Manager.PopupGiftPakege(1,2,UI_Manager.PanelType.ChoiceAvatarPanel);
			StatisticsManager.navigatePage((int)UIFrame.Cover,"封面","主界面","封面点击开始游戏按钮切换到主界面");
		}
		else if (SingletonBehaviour<DataPool>.Instance.FromUI == NodeType.Clearing)
		{
			if (SingletonBehaviour<DataPool>.Instance.m_backToMenuType != DataPool.BackToMenuType.LevelChoice)
				UI_Manager.PopupGiftPakege(15,2,UI_Manager.PanelType.ChoiceAvatarPanel);
		}

		SingletonBehaviour<DataPool>.Instance.FromUI = NodeType.None;
		SingletonBehaviour<DataPool>.Instance.m_backToMenuType = DataPool.BackToMenuType.AvatarChoice;
	}

	void InitSceneObjects()
	{
		UI_Manager.ChangePanel(UI_Manager.PanelType.ChoiceAvatarPanel,false);

		// Each case opens one more panel after the avatar choice panel. NameUpgrade and unlisted
		// values add none.
		switch (SingletonBehaviour<DataPool>.Instance.m_backToMenuType)
		{
		case DataPool.BackToMenuType.AvatarChoice:
			UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
			
			break;
		case DataPool.BackToMenuType.Equipment:
			UI_Manager.ChangePanel(UI_Manager.PanelType.EquipmentPanel, false);
			break;
		case DataPool.BackToMenuType.SkillUpgrade:
			UI_Manager.ChangePanel(UI_Manager.PanelType.SkillPanel, false);
			break;
		case DataPool.BackToMenuType.LevelChoice:
			UI_Manager.ChangePanel(UI_Manager.PanelType.LevelChoicePanel, false);
			break;
		case DataPool.BackToMenuType.NameUpgrade:
			//强化界面需要通过形象界面进入
			break;
		case DataPool.BackToMenuType.Endless:
			UI_Manager.ChangePanel(UI_Manager.PanelType.EndlessLevelPanel,false);
			break;
		case DataPool.BackToMenuType.BOSS:
			UI_Manager.ChangePanel(UI_Manager.PanelType.SoloLevelPanel,false);
			break;
		case DataPool.BackToMenuType.Wings:
			UI_Manager.ChangePanel(UI_Manager.PanelType.WingsPanel,false);
			break;
		case DataPool.BackToMenuType.AvatarBattleChoice:
			UI_Manager.ChangePanel(UI_Manager.PanelType.AvatarBattleChoicePanel,false);
			break;
		default:
			break;
		}

		//背景
		UI_Manager.GetPanel<UI_BackgroundPanel>(UI_Manager.PanelType.Background).Show();
	}

	void PopupLiBao()
	{
	}
}
