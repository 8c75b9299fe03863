/*
 * Static helpers for loading data. One builds a jar URL into the Android package's assets folder;
 * read() uses it to fetch GUI1.bin and log its three leading Int32 header fields. The rest convert
 * between byte arrays, streams, Resources text assets and ASCII strings.
 */
using System;
using System.IO;
using UnityEngine;
using System.Text;

public class FileIO
{
    private int m_iVer;
    private int m_iSize;
    private int m_iType;

    public FileIO()
    {
 
    }

    /// <summary>    
    /// 获取文件真正的路径    
    /// </summary>    
    public static string GetFilePath(string path)
    {
        string filePath = string.Empty;
        filePath = "jar:file://" + Application.dataPath + "!/assets/" + path;
        Debug.Log(filePath);
        return filePath;
    }  

    /// <summary>  
    /// 将文件内容读到字符流中  
    /// </summary>  
    public static void read()
    {
		string _path = GetFilePath("MyGUI/GUI1.bin");

		WWW www = new WWW(_path);
		// Blocks until the download completes.
		while (!www.isDone) { }
		Stream fs = new MemoryStream(www.bytes);

		BinaryReader reader = new BinaryReader(fs); 
		
		try   
		{   
			// 读数据  
			int id0 = reader.ReadInt32();  
			// The three header ints come from the first 12 bytes. A shorter file throws
			// EndOfStreamException, which is caught below, and finally closes the stream in either
			// case.
			int id = reader.ReadInt32();  
		    int type = reader.ReadInt32(); 
		    Debug.Log("Ver:" + id0);   
		    Debug.Log("Size:" + id);   
		    Debug.Log("Type:" + type);  
		}   
		catch (EndOfStreamException e)   
		{   
		    Debug.Log(e.Message);  
		    Debug.Log("已经读到末尾");  
		}   
		finally   
		{   
		    fs.Close();   
		}
    }

    /// <summary>  
    /// 将 byte[] 转成 Stream  
    /// </summary>  
    public static System.IO.Stream BytesToStream(byte[] bytes)
    {
        Stream stream = new MemoryStream(bytes);
        return stream;
    }

    /// <summary>  
    /// 将 Stream 转成 byte[]  
    /// </summary>  
    public static byte[] StreamToBytes(Stream stream)
    {
        byte[] bytes = new byte[stream.Length];
        stream.Read(bytes, 0, bytes.Length);        // 设置当前流的位置为流的开始  
        // After the read, the stream is rewound to its start so the caller can read it again.
        stream.Seek(0, SeekOrigin.Begin);
        return bytes;
    }
	/// <summary>  
    /// 将资源文件读成 Stream  
    /// </summary>  
    public static Stream FileToStream(string fileName)
    {
    	// If the resource is missing, Resources.Load gives null and the next line throws.
    	TextAsset textures = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;  
    	byte[] result = textures.bytes;
        Stream stream = new MemoryStream(result);
        return stream;
    }
    /// <summary>  
    /// 将 byte[] 转成 string  
    /// </summary>  
    public static string BytesToString(byte[] bytes)
    {
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
        // ASCII decoding turns any byte above 0x7F into '?'.
        string s = asciiEncoding.GetString(bytes);
        return s;
    }
}
