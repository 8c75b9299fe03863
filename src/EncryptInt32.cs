/*
 * Keeps an integer only in encrypted form. setVal turns the value into decimal text, encodes it as
 * UTF-8, encrypts it with DES in ECB mode under a fixed key, and stores the bytes in v. getVal
 * reverses these steps and parses the text. Every operator and conversion reads through getVal and
 * builds a new instance, so an existing instance changes only through setVal. WriteToString writes
 * out the raw bytes, not the number.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security.Cryptography;

[Serializable]
public class EncryptInt32 : PropertiesBase
{
    /// <summary>
    /// Ciphertext of the value. With the provider's default PKCS7 padding, 42 (two bytes of text)
    /// becomes one 8-byte block, and -2147483648 (eleven bytes of text) becomes 16 bytes.
    /// </summary>
    public byte[] v;

    #region Constructor
    public EncryptInt32()
    {
        v = null;
        setVal(0);
    }

    public EncryptInt32(Int32 val)
    {
        v = null;
        setVal(val);
    }
    #endregion

    /// <summary>
    /// One key is shared by all instances and by both static transforms. ECB mode uses no IV, so
    /// equal values always produce equal bytes in v.
    /// </summary>
    private static byte[] key = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };

    #region Public APIs
    public override string WriteToString()
    {
        // Writes v as decimal byte values, so {12,200} becomes {"v":[12,200]}. The trailing comma
        // is trimmed only when v holds bytes.
        string s = "{\"v\":[";
        for (int i = 0; i < v.Length; ++i)
		{
			s += v[i] + ",";
		}
		if(v.Length>0)
			s = s.Remove(s.Length-1, 1);
        s += "]}";

        return s;
    }

    /// <summary>
    /// 将Hex字符串转换为Byte数组
    /// </summary>
    /// <param name="hexStr">16进制字符串，如：06-AF-9E</param>
    /// <returns>Byte数组</returns>
    public static byte[] HexStringToByte(String hexStr)
    {
        // Each dash-separated piece is parsed in base 16, and a piece that is not a hex number
        // from 0 to FF throws.
        string[] TempBytes = hexStr.Split(new char[1] { '-' });
        byte[] retval = new byte[TempBytes.Length];

        for (int i = 0; i < TempBytes.Length; i++)
        {
            retval[i] = Convert.ToByte(TempBytes[i], 16);
        }

        return retval;
    }
    #endregion

    #region Private APIs
    protected Int32 getVal()
    {
        byte[] decrypted = Decryptor(v);
        String decryptedStr = System.Text.Encoding.UTF8.GetString(decrypted);

        // Parse throws if the decrypted text is not a decimal integer within Int32 range.
        Int32 val = Int32.Parse(decryptedStr);

        return val;
    }

    protected void setVal(Int32 val)
    {
        String valStr = val.ToString();
        Byte[] buf = System.Text.Encoding.UTF8.GetBytes(valStr);
        v = Encryptor(buf);
    }

    public static byte[] Encryptor(byte[] strByte)
    {
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        cryptoProvider.Mode = System.Security.Cryptography.CipherMode.ECB;
        cryptoProvider.Key = key;
        ICryptoTransform ct = cryptoProvider.CreateEncryptor();
        Byte[] result = ct.TransformFinalBlock(strByte, 0, strByte.Length);
        return result;
    }

    public static byte[] Decryptor(byte[] connectionStr)
    {
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        cryptoProvider.Mode = System.Security.Cryptography.CipherMode.ECB;
        cryptoProvider.Key = key;
        ICryptoTransform ct = cryptoProvider.CreateDecryptor();
        // Throws a CryptographicException when the input length is not a multiple of 8 bytes.
        Byte[] result = ct.TransformFinalBlock(connectionStr, 0, connectionStr.Length);
        return result;
    }
    #endregion

    #region Operator Override
    public override string ToString()
    {
        return getVal().ToString();
    }
    public static implicit operator EncryptInt32(Int32 x)
    {
        return new EncryptInt32(x);
    }
    /// <summary>
    /// Calls getVal on x, so a null x throws NullReferenceException.
    /// </summary>
    public static implicit operator Int32(EncryptInt32 x)
    {
        return x.getVal();
    }
    public static EncryptInt32 operator +(EncryptInt32 x, Int32 y)
    {
        return new EncryptInt32(x.getVal() + y);
    }
    public static EncryptInt32 operator -(EncryptInt32 x, Int32 y)
    {
        return new EncryptInt32(x.getVal() - y);
    }
    public static EncryptInt32 operator *(EncryptInt32 x, Int32 y)
    {
        return new EncryptInt32(x.getVal() * y);
    }
    public static EncryptInt32 operator /(EncryptInt32 x, Int32 y)
    {
        // A y of 0 throws DivideByZeroException, and integer division truncates toward zero.
        return new EncryptInt32(x.getVal() / y);
    }
    public static EncryptInt32 operator ++(EncryptInt32 x)
    {
        // Returns a new instance and leaves x's bytes unchanged; ++ then rebinds the variable to
        // the result.
        return new EncryptInt32(x.getVal() + 1);
    }
    public static EncryptInt32 operator --(EncryptInt32 x)
    {
        return new EncryptInt32(x.getVal() - 1);
    }
    #endregion
}
