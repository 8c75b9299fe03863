/*
 * Moves between scenes either directly or through a loading scene at build index 1. In the second
 * case ChangeScene stores the target data, and the loading scene later calls Preload. Preload's
 * coroutine refills ResourceManager's prefab pool with the scene's listed prefabs and waits for
 * that queue to empty. It then loads the target scene asynchronously with activation held back,
 * raises e_preloadFinishedEvent at 0.9 progress, and releases activation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 场景切换管理
/// </summary>
public class SceneSwitch : SingletonBehaviour<SceneSwitch>
{
	private PreloadSceneData mSceneData;
	private AsyncOperation asyncoperation = null;
	private bool m_isPreloading = false;
	private bool m_preloadFinished = false;
	private bool m_isBattleScene = false;
	private int m_LevelIndex = 0;

	public event UnityEngine.Events.UnityAction e_preloadFinishedEvent;

	public bool isPreloadFinished { get { return m_preloadFinished; } }

	public float totalPreloadProgress
	{
		get
		{
			// Half of the value comes from prefabs and half from scene loading. With 4 paths, 1
			// still queued and scene progress 0.5, this gives (0.75 + 0.5) * 0.5 = 0.625.
			float resourceProgress = mSceneData.WaitLoadPath == null ? 0.0f : (float)(mSceneData.WaitLoadPath.Length - SingletonBehaviour<ResourceManager>.Instance.loadingPrefabQueueCount) / (float)mSceneData.WaitLoadPath.Length;
			
			float sceneloadProgress = asyncoperation == null ? 0.0f : asyncoperation.progress;

			//0~0.5 for resource , 0.5~1 for scene load

			float totalProgress = m_preloadFinished ? 1.0f : (resourceProgress + sceneloadProgress) * 0.5f;

			return totalProgress;
		}
	}

	public bool isPreloading { get { return m_isPreloading; } }
	
	public PreloadSceneData preloadSceneData { get { return mSceneData; } }

	public static int currLevelIndex { get { return SingletonBehaviour<SceneSwitch>.Instance.m_LevelIndex; } }

	/// <summary>
	/// 场景切换：需先预加载场景及资源
	/// </summary>
	/// <param name="sceneData"></param>
	/// <param name="customLoadingScene"></param>
	public void ChangeScene(PreloadSceneData sceneData, bool customLoadingScene = true)
	{
		SingletonBehaviour<DataPool>.Instance.m_isChangingScene = true;
		if (!customLoadingScene)
		{
			Application.LoadLevel(sceneData.SceneUIID);
			m_LevelIndex = sceneData.SceneUIID;
			m_isBattleScene = sceneData.isBattleScene;
			return;
		}

		mSceneData = sceneData;
        // Loads build index 1. m_LevelIndex moves to the target only once the async load reaches
        // 0.9.
        Application.LoadLevel(1);
		m_LevelIndex = 1;
		//Awake loading scene.

		m_isBattleScene = sceneData.isBattleScene;
	}

	/// <summary>
	/// 预加载当前场景资源.通过PreloadFinished监听预加载结果
	/// </summary>
	public void Preload()
	{
		// A second call while a preload is running is ignored.
		if (m_isPreloading)
			return;

		m_isPreloading = true;
		m_preloadFinished = false;

		bool hasResource = mSceneData.WaitLoadPath != null && mSceneData.WaitLoadPath.Length != 0;

		StartCoroutine(CheckPreloadFinished(hasResource));
	}

	IEnumerator CheckPreloadFinished(bool hasResource)
	{
		if (hasResource == true)
		{
			//加载资源
			SingletonBehaviour<ResourceManager>.Instance.ClearLoadingPrefabs();
			SingletonBehaviour<ResourceManager>.Instance.ClearPrefabs(true);

			int count = mSceneData.WaitLoadPath.Length;
			for (int i = 0; i < count; i++)
			{
				SingletonBehaviour<ResourceManager>.Instance.LoadPrefab(mSceneData.WaitLoadPath[i]);
			}
		}

		// Runs even when no paths were given, so any requests already queued must finish first.
		while (SingletonBehaviour<ResourceManager>.Instance.loadingPrefabQueueCount > 0)
		{
			yield return 0;
		}

		// When a battle scene's EnterBattleLoadSceneDone returns true, no scene load is started
		// here and only the event is raised.
		bool needUnityLoadingProcess = true;

		//战斗进度条缓冲
		if (m_isBattleScene && BattleManager.Instance.EnterBattleLoadSceneDone())
			needUnityLoadingProcess = false;

		if (needUnityLoadingProcess)
		{
			asyncoperation = Application.LoadLevelAsync(mSceneData.SceneUIID);
			asyncoperation.allowSceneActivation = false;

			// With allowSceneActivation false, Unity holds reported progress at 0.9 until
			// activation is allowed, so 0.9 marks a loaded but inactive scene.
			while (asyncoperation.progress < 0.9f)
			{
				yield return 0;
			}

			m_LevelIndex = mSceneData.SceneUIID;
			PreloadFinished();
		}
		else
		{
			if (e_preloadFinishedEvent != null)
				e_preloadFinishedEvent();
		}

		m_isPreloading = false;
		m_preloadFinished = true;
	}

	private void PreloadFinished()
	{

		// Listeners run before the scene is activated.
		if (e_preloadFinishedEvent != null)
			e_preloadFinishedEvent();

		asyncoperation.allowSceneActivation = true;

		asyncoperation = null;
	}
}
