using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the hero text file once and keeps its rows (hero_data) in ListData for the hero screens.
/// </summary>
public class GetTextDate
{
	private static GetTextDate s_instance;

	public ArrayList ListData = new ArrayList();

	public static GetTextDate getinstance()
	{
		if (s_instance == null)
		{
			s_instance = new GetTextDate();
		}
		return s_instance;
	}

	/// <summary>
	/// Each line: Name, Race, Attack, Defence, Life, Strike, Speed, Star, tab separated.
	/// </summary>
	public void LoadTextFile()
	{
		ListData.Clear();
		TextAsset asset = Resources.Load("hero_data") as TextAsset;
		if (asset == null || asset.text == null)
		{
			return;
		}
		string[] lines = asset.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < lines.Length; i++)
		{
			string[] cols = lines[i].TrimEnd('\r').Split('\t');
			if (cols.Length < 8)
			{
				continue;
			}
			hero_data data = new hero_data();
			data.Name = cols[0];
			data.Race = cols[1];
			data.Attack = cols[2];
			data.Defence = cols[3];
			data.Life = cols[4];
			data.Strike = cols[5];
			data.Speed = cols[6];
			data.Star = cols[7];
			ListData.Add(data);
		}
	}
}
