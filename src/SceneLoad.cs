/*
 * Drives the loading screen. For a fixed three seconds of unscaled time it fills the loading
 * panel's progress value, then asks SceneSwitch to preload the pending scene.
 */
using UnityEngine;

public class SceneLoad : SingletonBehaviour<SceneLoad>
{
	private float startTime;
	private bool loadSuccess = false;
	private float beginShowTime;
	private float endShowTime;
	private UI_LoadingPanel panel;
	
	void Start()
	{
		beginShowTime = Time.unscaledTime;
		endShowTime = Time.unscaledTime + 3f;
		
		panel = UI_Manager.GetPanel<UI_LoadingPanel>(UI_Manager.PanelType.LoadingPanel);
		AndroidBackButtonClick.activeF = true;
		panel.Show();
	}
	
	// Update is called once per frame
	void Update()
	{
		if(!loadSuccess)
		{
			if(Time.unscaledTime > endShowTime)
			{//最小显示时间
				ActiveLoad();
				return;
			}
			else
			{
				// Share of the window that has elapsed: 1.5 s after Start this gives 1.5 / 3 =
				// 0.5.
				float per = (Time.unscaledTime - beginShowTime) / (endShowTime - beginShowTime);
				panel.m_fTotalProgress = per;
				panel.Refresh();
			}
		}
	}
	
	void ActiveLoad()
	{
		// With no pending scene data nothing is started and loadSuccess stays false, so Update
		// retries every frame.
		if (SingletonBehaviour<SceneSwitch>.Instance.preloadSceneData != null)
		{
			SingletonBehaviour<SceneSwitch>.Instance.e_preloadFinishedEvent += PreloadFinished;
			SingletonBehaviour<SceneSwitch>.Instance.Preload();
			loadSuccess = true;
		}
	}

	void PreloadFinished()
	{
		// loadSuccess stays set so Update does not call ActiveLoad again once the preload is done.
		loadSuccess = true;
		AndroidBackButtonClick.activeF = false;
		SingletonBehaviour<SceneSwitch>.Instance.e_preloadFinishedEvent -= PreloadFinished;
	}
}
