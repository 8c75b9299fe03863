// Stand-in for the Unity engine: WWW and WWWForm; a file:// URL on this machine is read, and no server answers, so any other request ends at once with an error, as offline.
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
        readonly string m_file;
        AssetBundle m_bundle;

        public WWW(string url) { m_url = url; m_file = LocalFile(url); }
        public WWW(string url, WWWForm form) { m_url = url; }

        // A file:// URL naming a file on this machine is read from disk; anything else is offline.
        static string LocalFile(string url)
        {
            if (url == null || !url.StartsWith("file://")) return null;
            string path = url.Substring("file://".Length);
            return System.IO.File.Exists(path) ? path : null;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone { get { return true; } }
        public string error { get { return m_file != null ? null : "Cannot connect to destination host (offline): " + m_url; } }
        public string text { get { return m_file != null ? System.IO.File.ReadAllText(m_file) : ""; } }
        public byte[] bytes { get { return m_file != null ? System.IO.File.ReadAllBytes(m_file) : new byte[0]; } }
        public AssetBundle assetBundle { get { if (m_file != null && m_bundle == null) m_bundle = new AssetBundle { name = System.IO.Path.GetFileNameWithoutExtension(m_file) }; return m_bundle; } }
        public void Dispose() { }
    }
}
