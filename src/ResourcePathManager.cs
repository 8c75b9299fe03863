/*
 * Builds base paths for local data: the streaming-assets and persistent-data folders, plus a URL
 * form of the streaming assets that differs by platform.
 */
using UnityEngine;
using System.Security.Cryptography;

public class ResourcePathManager
{
    public static string LocalStreamingPath = Application.streamingAssetsPath + "/";
    public static string LocalAppPath = Application.persistentDataPath + "/";
    private static string _LocalAppHttpPath;
    public static string LocalAppHttpPath
    {
        get
        {
            // Computed on first read and reused; on Android it points inside the packaged APK
            // through a jar:file URL, on iOS into the app's Raw folder.
            if (string.IsNullOrEmpty(_LocalAppHttpPath))
            {
                if (Application.platform == RuntimePlatform.Android)
                    _LocalAppHttpPath = "jar:file://" + Application.dataPath + "!/assets/";
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    _LocalAppHttpPath = "file://" + Application.dataPath + "/Raw/";
                else
                    _LocalAppHttpPath = "file://" + LocalStreamingPath;
            }

            return _LocalAppHttpPath;

        }
    }
}
