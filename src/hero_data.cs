using System;

/// <summary>
/// One hero row of the hero text file that GetTextDate reads: every column is kept as its text.
/// </summary>
public class hero_data
{
	public string Name;
	public string Race;
	public string Attack;
	public string Defence;
	public string Life;
	public string Strike;
	public string Speed;
	public string Star;
}
