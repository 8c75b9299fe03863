/*
 * Converts text fields and raw bytes into values. The StringTo* parsers catch any exception and
 * return a fallback: -1 for signed integers and 0 for unsigned and floating types. The read*
 * helpers take the field at a cursor from a split line, substitute zero or empty for blank or
 * out-of-range fields, and always advance the cursor. The marshalling helpers copy structures
 * through a temporary unmanaged buffer that is freed in a finally block. The CDataArray pair reads
 * or writes a four-byte count followed by fixed-size items.
 */
using System;

public class SGCommonMethod
{
	/// <summary>
	/// Uses the current culture; null, non-numeric and overflowing input all give -1, the same as a
	/// parsed "-1".
	/// </summary>
	public static short StringToInt16(string str)
	{
		try
		{
			return short.Parse(str);
		}
		catch (Exception)
		{
			return -1;
		}
	}

	public static int StringToInt32(string str)
	{
		try
		{
			return int.Parse(str);
		}
		catch (Exception)
		{
			return -1;
		}
	}

	public static uint StringToUInt32(string str)
	{
		try
		{
			// A negative string such as "-5" fails to parse and gives 0.
			return uint.Parse(str);
		}
		catch (Exception)
		{
			return 0u;
		}
	}

	public static int StringToInt(string str)
	{
		try
		{
			return int.Parse(str);
		}
		catch (Exception)
		{
			return -1;
		}
	}

	public static float StringToFloat(string str)
	{
		try
		{
			// InvariantCulture makes "1.5" parse as 1.5 whatever the device locale.
			return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return 0f;
		}
	}

	public static double StringToDouble(string str)
	{
		try
		{
			return double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return 0.0;
		}
	}

	public static void readUInt32(string[] strs, ref int nIdx, ref uint data)
	{
		// For strs {"3", " 7 "} and nIdx 0, successive calls yield 3, then 7, then 0, leaving nIdx
		// at 3; the cursor moves even on a miss so that columns stay aligned.
		if (nIdx >= 0 && nIdx < strs.Length)
		{
			data = StringToUInt32(strs[nIdx].Trim());
		}
		else
		{
			data = 0u;
		}
		nIdx++;
	}

	public static void readInt32(string[] strs, ref int nIdx, ref int data)
	{
		if (nIdx >= 0 && nIdx < strs.Length)
		{
			// A blank field gives 0 rather than the -1 StringToInt32 would return.
			if (strs[nIdx].Trim().Length > 0)
			{
				data = StringToInt32(strs[nIdx].Trim());
			}
			else
			{
				data = 0;
			}
		}
		else
		{
			data = 0;
		}
		nIdx++;
	}

	public static void readFloat(string[] strs, ref int nIdx, ref float data)
	{
		if (nIdx >= 0 && nIdx < strs.Length)
		{
			if (strs[nIdx].Trim().Length > 0)
			{
				data = StringToFloat(strs[nIdx].Trim());
			}
			else
			{
				data = 0f;
			}
		}
		else
		{
			data = 0f;
		}
		nIdx++;
	}

	public static void readDouble(string[] strs, ref int nIdx, ref double data)
	{
		if (nIdx >= 0 && nIdx < strs.Length)
		{
			if (strs[nIdx].Trim().Length > 0)
			{
				data = StringToDouble(strs[nIdx].Trim());
			}
			else
			{
				data = 0.0;
			}
		}
		else
		{
			data = 0.0;
		}
		nIdx++;
	}

	public static void readChar(string[] strs, ref int nIdx, ref char[] data)
	{
		if (nIdx >= 0 && nIdx < strs.Length)
		{
			// The field is not trimmed here, unlike the numeric readers.
			data = strs[nIdx].ToCharArray();
		}
		else
		{
			string s = string.Empty;
			data = s.ToCharArray();
		}
		nIdx++;
	}

	public static byte[] StructToBytes(object p_Struct, int size = 0)
	{
		// A positive size replaces the marshalled size as the buffer and result length. Errors are
		// logged and give null.
		int num = System.Runtime.InteropServices.Marshal.SizeOf(p_Struct);
		if (size > 0)
		{
			num = size;
		}
		System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(num);
		try
		{
			System.Runtime.InteropServices.Marshal.StructureToPtr(p_Struct, intPtr, fDeleteOld: false);
			byte[] array = new byte[num];
			System.Runtime.InteropServices.Marshal.Copy(intPtr, array, 0, num);
			return array;
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.Log("StructToBytes error: " + ex);
			return null;
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtr);
		}
	}

	/// <summary>
	/// 把byte缓冲区转换为相应的结构
	/// </summary>
	/// <typeparam name="T">结构类型名</typeparam>
	/// <param name="bytesBuffer">byte型缓冲区</param>
	/// <param name="startIndex">起始索引</param>
	/// <param name="size">要转换的字节大小</param>
	/// <returns>对应的结构变量</returns>
	public static T BytesToStruct<T>(byte[] bytesBuffer, int startIndex = 0, int size = 0)
	{
		// Unlike StructToBytes, errors propagate to the caller; the buffer is still freed.
		int num = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
		if (size > 0)
		{
			num = size;
		}
		System.IntPtr intPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(num);
		try
		{
			System.Runtime.InteropServices.Marshal.Copy(bytesBuffer, startIndex, intPtr, num);
			return (T)System.Runtime.InteropServices.Marshal.PtrToStructure(intPtr, typeof(T));
		}
		finally
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtr);
		}
	}

	/// <summary>
	/// 把Bytes转换为CDataArray
	/// </summary>
	public static void ByteToCDataArray<T>(ref CDataArray<T> pArray, byte[] pBytes, int iStart)
	{
		pArray = new CDataArray<T>();
		// The count is read with BitConverter, so it uses the machine's byte order.
		pArray.iNum = BitConverter.ToInt32(pBytes, iStart);
		iStart += 4;
		int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
		// The long arithmetic keeps count * size from overflowing int. For example, count 3 with
		// 8-byte items from iStart 0 needs a buffer of at least 28 bytes.
		if (pArray.iNum < 0 || (long)pArray.iNum * size > (long)pBytes.Length - iStart)
		{
			throw new ArgumentOutOfRangeException("pBytes");
		}
		pArray.ItemArray = new T[pArray.iNum];
		for (int i = 0; i < pArray.iNum; i++)
		{
			pArray.ItemArray[i] = BytesToStruct<T>(pBytes, iStart);
			iStart += size;
		}
	}

	/// <summary>
	/// 把CDataArray转换为Byte
	/// </summary>
	public static byte[] CDataArrayToByte<T>(CDataArray<T> pArray, object pData, int nSize)
	{
		byte[] array = new byte[nSize];
		byte[] array2 = StructToBytes(pData);
		// The header takes nSize minus pArray.GetDataSize() bytes from pData's bytes, and the
		// items follow from that offset.
		int num = nSize - pArray.GetDataSize();
		Array.Copy(array2, array, num);
		int offset = num;
		for (int i = 0; i < pArray.ItemArray.Length; i++)
		{
			byte[] item = StructToBytes(pArray.ItemArray[i]);
			Array.Copy(item, 0, array, offset, item.Length);
			offset += item.Length;
		}
		return array;
	}
}
