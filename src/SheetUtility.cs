using System;
using System.Collections.Generic;

/// <summary>
/// Splits the list columns of the tables ("1,2,3", "1_2") into numbers and turns the
/// id, type and count columns of a reward row into wealth entries.
/// </summary>
public static class SheetUtility
{
	static string[] Split(string text, char sign)
	{
		if (string.IsNullOrEmpty(text))
		{
			return new string[0];
		}
		return text.Split(new char[] { sign }, StringSplitOptions.RemoveEmptyEntries);
	}

	static int ToInt(string text)
	{
		int value;
		if (int.TryParse(text.Trim(), out value))
		{
			return value;
		}
		float f;
		if (float.TryParse(text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
		{
			return (int)f;
		}
		return 0;
	}

	public static int[] SplitByComma(string text)
	{
		string[] parts = Split(text, ',');
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			result[i] = ToInt(parts[i]);
		}
		return result;
	}

	public static float[] SplitFloatByComma(string text)
	{
		string[] parts = Split(text, ',');
		float[] result = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			float.TryParse(parts[i].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result[i]);
		}
		return result;
	}

	public static int[] SplitIntByUnderline(string text)
	{
		string[] parts = Split(text, '_');
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			result[i] = ToInt(parts[i]);
		}
		return result;
	}

	/// <summary>
	/// Reads three comma lists of the same length: item ids, wealth types and counts; entry i of
	/// each makes one WealthData. A shorter list gives 0 for its missing entries.
	/// </summary>
	public static WealthData[] TranslateStringToItemsData(string ids, string types, string nums)
	{
		int[] idArray = SplitByComma(ids);
		int[] typeArray = SplitByComma(types);
		int[] numArray = SplitByComma(nums);
		int count = Math.Max(idArray.Length, Math.Max(typeArray.Length, numArray.Length));
		WealthData[] result = new WealthData[count];
		for (int i = 0; i < count; i++)
		{
			int id = i < idArray.Length ? idArray[i] : 0;
			int type = i < typeArray.Length ? typeArray[i] : 0;
			int num = i < numArray.Length ? numArray[i] : 0;
			result[i] = new WealthData((WealthData.Type)type, num, id);
		}
		return result;
	}
}
