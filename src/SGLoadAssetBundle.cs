/*
 * Lazily created singleton that finds text assets and prefabs. Resources is searched first for
 * text, and a downloaded bundle first for UI prefabs. DownLoadResource starts a WWW load of the
 * text bundle from inside the Android APK. GetGameTextData uses that bundle only once it is done
 * and error-free, and otherwise falls back to Resources. Load_AssetBundle_Ok reports whether that
 * request has finished. ReleaseResource unloads the bundle.
 */
using UnityEngine;

public class SGLoadAssetBundle 
{
	private WWW assetBundle;
	private string path;

	private WWW uiassetBundle;
	private string uipath;
	
	private static SGLoadAssetBundle instance;


	public static SGLoadAssetBundle Instance
	{
	    get
	    {
			if (instance == null)
			{
				instance = new SGLoadAssetBundle();
			}
			
			return instance;	
	    }
	}

	public SGLoadAssetBundle ()
	{
	}

	public bool Load_AssetBundle_Ok() 
	{
		// isDone is true once the request ends, whether or not it failed.
		if(null != assetBundle && assetBundle.isDone)
		{
			return true;
		}
		return false;
	}

	public void DownLoadResource()
	{
		GetGameTextAssetBundle ();
	}
	

	public void GetGameTextAssetBundle()
	{
		path = "jar:file:///" + Application.dataPath + "!/assets/" + "GameTextData.unity3d";
		assetBundle = new WWW (path);
	}
	

	public void ReleaseResource()
	{
		if(null != assetBundle && assetBundle.error == null)
		{
			// Unloading with true also destroys objects already loaded from the bundle.
			assetBundle.assetBundle.Unload(true);
		}
	}

	public string GetGameTextData(string strPath)
	{
		TextAsset ta = Resources.Load (strPath, typeof(TextAsset)) as TextAsset;
		if (ta != null)
		{
			return ta.text;
		}

		if (null != assetBundle && assetBundle.isDone && assetBundle.error == null)
		{
			// Bundle entries are named without folders, so "a/b/Name" becomes "Name". A path
			// without "/" is used whole.
			string fileName = strPath.Substring (strPath.LastIndexOf ("/") + 1);
			TextAsset ta1 = assetBundle.assetBundle.Load(fileName, typeof(TextAsset)) as TextAsset;
			
			if (ta1 != null)
			{
				return ta1.text;
			}
			else
			{
				ta1 = Resources.Load (strPath, typeof(TextAsset)) as TextAsset;
				if (ta1 != null)
				{
					return ta1.text;
				}
			}
		}
		else
		{
			TextAsset ta1 = Resources.Load (strPath, typeof(TextAsset)) as TextAsset;
			if (ta1 != null)
			{
				return ta1.text;
			}
		}

		// Callers get an empty string, not null, when neither source has the asset.
		return string.Empty;
	}
	
    public TextAsset GetResourceAsset(string resourcePath, WWW bundle = null)
	{
		if (bundle != null)
		{
		}
		else
		{
			TextAsset ta = Resources.Load(resourcePath, typeof(TextAsset)) as TextAsset;
			
			if (ta != null)
			{
				return ta;
			}
		}

		return null;
	}



	public GameObject GetUIPrefabData(string prefabPath)
	{
		if (null != uiassetBundle && uiassetBundle.isDone && uiassetBundle.error == null)
		{
			// Same name stripping as in GetGameTextData: the bundle is searched by bare name and
			// Resources by full path.
			string fileName = prefabPath.Substring(prefabPath.LastIndexOf("/") + 1);
			GameObject go = uiassetBundle.assetBundle.Load(fileName, typeof(GameObject)) as GameObject;
			
			if (go != null)
			{
				return go;
			}

			go = Resources.Load (prefabPath, typeof(GameObject)) as GameObject;
			if (go != null)
			{
				return go;
			}
		}
		else
		{
			GameObject go = Resources.Load (prefabPath, typeof(GameObject)) as GameObject;
			if (go != null)
			{
				return go;
			}
		}
		
		return null;
	}

}
