/*
 * Runs first-launch setup once per process, guarded by the static flag once. It creates the
 * persistent GlobalObject and JavaInterface objects, parses the game tables and sends the
 * enter-game RPC. It then hides the loading tips once DataPool has its server time. On later
 * visits it only hides the tips and adds an AudioListener, and both paths then start DataPool
 * saving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class SceneWelcome : MonoBehaviour {

	public static bool once = false;
	
	public GameObject m_globalObjectPreafab;

	public GameObject m_JavaInterfacePreafab;

	public GameObject m_lodingTips;

	public GameObject m_loginUI;
	public GameObject m_logoUI;
	public GameObject m_rootUI;

	void Awake()
	{
		if (once)
		{
			// On return visits the tips are hidden at once, with no wait for server time.
			m_lodingTips.SetActive(false);
			gameObject.AddComponent<AudioListener>();
		}
		else
		{
			//Initialization
			GameObject globalObject = Instantiate(m_globalObjectPreafab) as GameObject;
			globalObject.name = "GlobalObject";
			GameObject javaInterface = Instantiate(m_JavaInterfacePreafab) as GameObject;
			javaInterface.name = "JavaInterface";
			// Both are made once (see once) and live across scene loads.
			DontDestroyOnLoad(globalObject);
			DontDestroyOnLoad(javaInterface);

			once = true;
			//读取表格文件
			SingletonBehaviour<ResourceManager>.Instance.LoadGameData();


			// @Link Request
			SingletonBehaviour<RPCCall>.Instance.rpcEnterGame();

			// 等待cs数据解析完毕再进行游戏
			StartCoroutine(InitGameData());

			StatisticsManager.ForceUpdate();
			StatisticsManager.onEvent("BeginGame");
		}

		//保存数据
		SingletonBehaviour<DataPool>.Instance.StartSaveData();
		SingletonBehaviour<DataPool>.Instance.isPlayerUnitInit = true;
	}

	// Use this for initialization
	void Start () {
	}

	#region 数据初始化
	/// <summary>
	/// 游戏数据(协程)
	/// </summary>
	IEnumerator InitGameData()
	{
		//现在初始化服务器时间
		SingletonBehaviour<DataPool>.Instance.InitSystemTimeFromServer();
		// Polls once per frame until DataPool reports the time as initialized. If it never does,
		// the tips stay visible.
		while (SingletonBehaviour<DataPool>.Instance.IsTimeInited() == false)
		{
			yield return null;
		}

		m_lodingTips.SetActive(false);
	}
	#endregion

	/// <summary>
	/// 检查游戏背景音乐状态
	/// </summary>
	public static void CheckGameBackgroundMusic()
	{
		DataPool.CheckBilingGameBackgroundMusic();
	}

	void ShowWelcome()
	{
		m_loginUI.SetActive(true);
	}
}
