/*
 * Keeps the float's bits XORed with a random per-instance key, and XORs them again to read them
 * back.
 */
using System;

/// <summary>
/// 内存中异或保存的浮点数，防止直接改内存
/// </summary>
public class DataFloat
{
	private static System.Random s_keys = new System.Random();
	private int m_key;
	private int m_data;

	public DataFloat()
	{
		// The key lies between 1 and int.MaxValue - 1, never 0, so the stored bits always differ
		// from the value's bits.
		m_key = s_keys.Next(1, int.MaxValue);
		SetValue(0f);
	}

	public float GetValue()
	{
		return BitConverter.Int32BitsToSingle(m_data ^ m_key);
	}

	/// <summary>
	/// 保存并返回这个值
	/// </summary>
	public float SetValue(float value)
	{
		m_data = BitConverter.SingleToInt32Bits(value) ^ m_key;
		return value;
	}

	public float value
	{
		get { return GetValue(); }
	}
}
