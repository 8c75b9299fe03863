/*
 * Defines the view, stat and panel enums shared by the property panel and its sliders. It also has
 * two lookups that turn a stat type or a star count into an atlas sprite name.
 */
using UnityEngine;

public class PropertyEnum
{
	public enum ViewType
	{
		CURRENTPRO,
		MAXPRO,
		PLAYERINFO,
		PLAYERPRO,
		WINGINFO,
		WINGPRO
	}
	
	public enum PropertyType
	{
		HP,
		DEFENSE,
		ATTACK,
		CRIT,
	}
	
	public enum PanelType
	{
		PLAYERLEVELUP,
		WING
	}
	
	/// <summary>
	/// A value outside the four listed stat types returns an empty string.
	/// </summary>
	public static string SetPropertyTypeImg(PropertyEnum.PropertyType pet)
	{
		string nameImg = string.Empty;
		switch (pet)
		{
			case PropertyEnum.PropertyType.HP:
				nameImg = "LabelShengming";
				break;
			case PropertyEnum.PropertyType.ATTACK:
				nameImg = "LabelGongji";
				break;
			case PropertyEnum.PropertyType.DEFENSE:
				nameImg = "LabelFangyu";
				break;
			case PropertyEnum.PropertyType.CRIT:
				nameImg = "LabelBaoji";
				break;
		}
		return nameImg;
	}
	
	/// <summary>
	/// Only star counts 1 to 5 map to a sprite; 0, negative values or counts above 5 return an
	/// empty string.
	/// </summary>
	public static string SetPlayerRankImg(int stars)
	{
		string rankImg = string.Empty;
		switch (stars)
		{
			case 1:
				rankImg = "EvaluateA";
				break;
			case 2:
				rankImg = "EvaluateB";
				break;
			case 3:
				rankImg = "EvaluateC";
				break;
			case 4:
				rankImg = "EvaluateS";
				break;
			case 5:
				rankImg = "EvaluateSSS";
				break;
		}
		return rankImg;
	}
}
