// Stand-in for the Unity engine: WWW and WWWForm; no server answers here, so every request ends at once with an error, as offline.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { m_fields[fieldName] = value ?? ""; }
        public void AddField(string fieldName, int i) { m_fields[fieldName] = i.ToString(); }
    }

    public class WWW : IDisposable
    {
        readonly string m_url;

        public WWW(string url) { m_url = url; }
        public WWW(string url, WWWForm form) { m_url = url; }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone { get { return true; } }
        public string error { get { return "Cannot connect to destination host (offline): " + m_url; } }
        public string text { get { return ""; } }
        public AssetBundle assetBundle { get { return null; } }
        public void Dispose() { }
    }
}
