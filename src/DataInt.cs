/// <summary>
/// 内存中异或保存的整数，防止直接改内存
/// </summary>
public class DataInt
{
	private static System.Random s_keys = new System.Random();
	private int m_key;
	private int m_data;

	public DataInt()
	{
		// The key is drawn from 1 to int.MaxValue - 1, so it is never zero.
		m_key = s_keys.Next(1, int.MaxValue);
		SetValue(0);
	}

	public int GetValue()
	{
		return m_data ^ m_key;
	}

	/// <summary>
	/// 保存并返回这个值
	/// </summary>
	public int SetValue(int value)
	{
		// XOR with the same key twice gives the value back: 5 ^ 3 = 6, then 6 ^ 3 = 5.
		m_data = value ^ m_key;
		return value;
	}

	public int value
	{
		get { return GetValue(); }
	}
}
