using System;

/// <summary>
/// A count followed by that many fixed-size items, as the battle data is packed into bytes
/// (SGCommonMethod.ByteToCDataArray / CDataArrayToByte).
/// </summary>
public class CDataArray<T>
{
	public int iNum;
	public T[] ItemArray;

	/// <summary>
	/// The size in bytes of the items held, e.g. 3 items of 8 bytes give 24.
	/// </summary>
	public int GetDataSize()
	{
		if (ItemArray == null)
		{
			return 0;
		}
		return ItemArray.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
	}
}
