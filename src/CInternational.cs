/*
 * Reads a localization table from an XML text asset into a shared static dictionary, and looks
 * strings up in it. Load empties the dictionary, gets the asset through
 * SGLoadAssetBundle.GetResourceAsset, and stores the ID and Value attributes of each child of the
 * root's first child. Get sees only what the latest Load stored.
 */
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class CInternational
{
    public static Dictionary<string, string> LangDict = new Dictionary<string, string>();

    public static string LangPrefix = "International";

    public static string IdAttribute = "ID";

    public static string ValueAttribute = "Value";

    public static void Load(string path, string language)
    {
        language = "CH";
        if (LangDict.Count > 0)
        {
            LangDict.Clear();
        }
        XmlDocument document = new XmlDocument();
        // Without a resolver, the document does not fetch external DTDs or entities while parsing.
        document.XmlResolver = null;
        TextAsset asset;
        asset = SGLoadAssetBundle.Instance.GetResourceAsset("UserData/resinfo/Language_CH");
        if (asset != null)
        {
            // If the asset is missing, the document stays empty, root is null, and the dictionary
            // stays cleared.
            document.Load(new MemoryStream(asset.bytes));
        }
        XmlNode root = document.SelectSingleNode(LangPrefix);
        if (root != null)
        {
            XmlNode table = root.FirstChild;
            if (table != null)
            {
                XmlNodeList entries = table.ChildNodes;
                foreach (XmlNode node in entries)
                {
                    // Every child of the table must be an element, or this cast throws.
                    XmlElement element = (XmlElement)node;
                    // A repeated ID keeps the last Value, and a missing ID attribute gives an
                    // empty-string key.
                    LangDict[element.GetAttribute(IdAttribute)] = element.GetAttribute(ValueAttribute);
                }
            }
        }
    }
    
    public static string Get(string key)
    {
        if (LangDict.ContainsKey(key))
        {
            return LangDict[key];
        }
        // An unknown key comes back as itself, so Get("BTN_OK") returns "BTN_OK".
        return key;
    }
}
