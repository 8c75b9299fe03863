/*
 * Keeps two queues, each drained front to back by a single coroutine. Asset bundle names are
 * fetched into Unity's bundle cache and unloaded again. Prefab names are loaded from their bundles
 * into a name-keyed pool, and each request's callback runs once its prefab is pooled. Callers such
 * as SceneSwitch poll the queue counts to see when work is done. It also builds the platform file
 * URLs the loaders read, and parses once the table files listed in a JSON resource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class ResourceManager : SingletonBehaviour<ResourceManager>
{
	//下载相关
	private bool m_isDownloading = false;
	/// <summary>
	/// Bundle names without extension. The front entry is the one being fetched and stays in the
	/// list until its download ends, so the duplicate check also covers it.
	/// </summary>
	private List<string> m_downloadQueue = new List<string>();

	//加载相关
	private bool m_isLoading = false;

	private Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// Pending prefab loads. The front entry is the one in progress, and it is removed only after
	/// it is pooled and its callback has run.
	/// </summary>
	private List<PrefabCache> m_loadingPrefabQueue = new List<PrefabCache>();
	
	/// <summary>
	/// The default struct Equals compares both fields, name and callback. LoadingPrefab uses this
	/// to tell whether the front request changed while it was waiting.
	/// </summary>
	private struct PrefabCache
	{
		public string m_prefabName;
		public UnityEngine.Events.UnityAction m_loadPrefabCallback;

		public PrefabCache(string prefabName, UnityEngine.Events.UnityAction loadFinishedCallback)
		{
			m_prefabName = prefabName;
			m_loadPrefabCallback = loadFinishedCallback;
		}
	}

	// 表格数据是否解析过读入PC数据
	private bool bHaveLoadData = false;

	#region public

	public int downloadQueueCount { get { return m_downloadQueue.Count; } }
	public int loadingPrefabQueueCount { get { return m_loadingPrefabQueue.Count; } }

	/// <summary> 添加AssetBundle文件到待下载对列 </summary>
	public void DownloadAssetBundle(string assetsName)
	{
		if (m_downloadQueue.Contains(assetsName))
		{
			GlobalDebug.LogError("该资源包存在于下载队列中");
			return;
		}
		m_downloadQueue.Add(assetsName);

		// StartCoroutine runs Downloading up to its first yield at once, so the flag is already
		// true before this returns and a second call only appends.
		if (m_isDownloading == false)
		{
			StartCoroutine(Downloading());
		}
	}

	public bool CheckHaveAssetBundle( string assetsName )
	{
		return File.Exists(GlobalDefine.ASSET_PATH + "/" + assetsName + ".assetbundle");
	}

	public void LoadPrefab(string prefabName , UnityEngine.Events.UnityAction loadPrefabCallback = null)
	{
		// Requests already pooled or already queued are only logged, and their callback is never
		// invoked.
		if (m_prefabs.ContainsKey(prefabName) == true)
		{
			GlobalDebug.LogError("预设已经被加载");
			return;
		}

		for (int i = 0; i < m_loadingPrefabQueue.Count; i++)
		{
			if (prefabName == m_loadingPrefabQueue[i].m_prefabName)
			{
				GlobalDebug.LogError("该预设存在于加载队列中");
				return;
			}
		}

		m_loadingPrefabQueue.Add(new PrefabCache(prefabName , loadPrefabCallback));

		if (m_isLoading == false)
		{
			StartCoroutine(LoadingPrefab());
		}
	}

	/// <summary>
	/// Reads from Resources under UI/Prefab, not from the pool that LoadPrefab fills.
	/// </summary>
	public GameObject GetPrefab(string prefabName)
	{
		return Resources.Load<GameObject>(string.Format("UI/Prefab/{0}", prefabName));
	}

	public bool CheckHavePrefab(string prefabName)
	{
		return m_prefabs.ContainsKey(prefabName);
	}

	/// <summary> 清除预设加载池（清除后该池中内容需要重新下载） </summary>
	public void ClearPrefabs(bool gc = false)
	{
		m_prefabs.Clear();
		if (gc)
		{
			System.GC.Collect();
		}
	}

	/// <summary> 清除准备就绪下载对列 </summary>
	public void ClearLoadingPrefabs(bool gc = false)
	{
		m_loadingPrefabQueue.Clear();
		if (gc)
		{
			System.GC.Collect();
		}
	}

	void OnDestroy()
	{
		ClearLoadingPrefabs();
		ClearPrefabs();
	}

	public string GetStreamAssetPath()
	{
		return Application.streamingAssetsPath + "/";
	}

	#endregion


	#region 文件读取路径相关

	//读取路径
	private string m_sStreamingAssetsPath;
	public string StreamingAssetsPath
	{
		get
		{
			// Computed on first read and kept. Android reads inside the application package
			// through a jar URL, iOS reads from the Raw folder, and other platforms read from the
			// streaming assets path.
			if (string.IsNullOrEmpty(m_sStreamingAssetsPath))
			{
				if (Application.platform == RuntimePlatform.Android)
				{
					m_sStreamingAssetsPath = "jar:file://" + Application.dataPath + "!/assets/";
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					m_sStreamingAssetsPath = "file://" + Application.dataPath + "/Raw/";
				}
				else
				{
					m_sStreamingAssetsPath = "file://" + GetStreamAssetPath();
				}
			}
			return m_sStreamingAssetsPath;
		}
	}

	//存储路径
	string m_sPresistentDataPath;
	public string PresistentDataPath
	{
		get
		{
			if (string.IsNullOrEmpty(m_sPresistentDataPath))
			{
				m_sPresistentDataPath = Application.persistentDataPath + "/";
			}
			return m_sPresistentDataPath;
		}
	}

	//二进制表格数据存储路径
	private string mBilingDataPath;
	public string BilingDataPath
	{
		get
		{
			if (string.IsNullOrEmpty(mBilingDataPath))
			{
				mBilingDataPath = PresistentDataPath + "data/";
			}
			return mBilingDataPath;
		}
	}

	private void InitDirectory()
	{
		if (Directory.Exists(BilingDataPath))
		{//文件夹存在则删除
			Directory.Delete(BilingDataPath, true);
		}
	}

	#endregion

	#region 资源池更新协程

	private IEnumerator Downloading()
	{
		m_isDownloading = true;
		string bundleUri = "file://" + GlobalDefine.ASSET_PATH + "/";
		while (m_downloadQueue.Count > 0)
		{
			//请求资源
			WWW downloadReq = WWW.LoadFromCacheOrDownload(bundleUri + m_downloadQueue[0] + ".assetbundle", 1);
			yield return downloadReq;
			AssetBundle bundle = downloadReq.assetBundle;
			m_downloadQueue.RemoveAt(0);
			// Unload(true) also destroys anything loaded from the bundle, so only the cached copy
			// remains.
			bundle.Unload(true);
		}
		m_isDownloading = false;
	}

	#endregion

	#region 预设池更新协程



	private IEnumerator LoadingPrefab()
	{
		m_isLoading = true;

		//移动平台使用临时固定路径下的AssetBundle进行加载
		string bundleUri = StreamingAssetsPath;

		while (m_loadingPrefabQueue.Count > 0)
		{
			//加载预设
			string uri = string.Empty;
			// On Android the bundles are read from a fixed folder.
			if (Application.platform == RuntimePlatform.Android)
			{
				uri = string.Format("file:///mnt/sdcard/assetbundles/{0}{1}", m_loadingPrefabQueue[0].m_prefabName, ".assetbundle");
			}
			else
			{
				uri = string.Format("{0}{1}{2}", bundleUri, m_loadingPrefabQueue[0].m_prefabName , ".assetbundle");
			}
			// The front request is copied before yielding so the check below can tell whether the
			// queue was cleared or replaced.
			PrefabCache cache = m_loadingPrefabQueue[0];
			WWW loadReq = WWW.LoadFromCacheOrDownload(uri, 1);
			yield return loadReq;
			//解包预设
			GameObject prefab = loadReq.assetBundle.Load(cache.m_prefabName, typeof(GameObject)) as GameObject;
			yield return prefab;
			// If the queue was cleared while waiting, or refilled so its front no longer equals
			// the copy, the prefab is dropped. The loop then goes on with the new front, or ends
			// on an empty queue.
			if (m_loadingPrefabQueue.Count == 0 || !m_loadingPrefabQueue[0].Equals(cache))
			{
				loadReq.assetBundle.Unload(false);
				continue;
			}
			// 将解出的预设放入池中 并广播加载完毕的事件
			m_prefabs.Add(m_loadingPrefabQueue[0].m_prefabName, prefab);
			if(m_loadingPrefabQueue[0].m_loadPrefabCallback != null)
				m_loadingPrefabQueue[0].m_loadPrefabCallback();

			// Removed only after the callback, so inside the callback loadingPrefabQueueCount
			// still counts this prefab.
			m_loadingPrefabQueue.RemoveAt(0);
			loadReq.assetBundle.Unload(false);
		}

		m_isLoading = false;
	}

	#endregion

	#region 数据加载

	/// <summary>
	/// 加载GameConfig定义的游戏数据缓存
	/// </summary>
	public void LoadGameData()
	{
		if (bHaveLoadData)
			return;

		//加载列表中所有文件
		TextAsset config = Resources.Load("UI/sheetdata/list") as TextAsset;

		List<object> list = MiniJSON.Json.Deserialize(config.text) as List<object>;

		for (int i = 0; i < list.Count; i++)
		{
			string item = list[i] as string;
			LoadGameDataOnceNew(item);
		}

		bHaveLoadData = true;
	}
	/// <summary>
	/// Load Game Date Once new
	/// </summary>
	private void LoadGameDataOnceNew(string item)
	{
		// Cuts at the first dot found from index 4. "16_item_equipment.txt" has its dot at index
		// 17, giving "16_item_equipment". A name with no dot there makes Remove throw.
		string datName = item.Remove(item.IndexOf(".", 4)); //16_item_equipment
		TextAsset assets = Resources.Load("UI/sheetdata/" + datName) as TextAsset;
		SheetManager.initDataWWW(datName + ".dat", assets.text);
	}

	#endregion
}
