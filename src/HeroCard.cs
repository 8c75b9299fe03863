using UnityEngine;

/// <summary>
/// One hero card of the hero list: its name and faction labels and the faction it is filtered by.
/// </summary>
public class HeroCard : MonoBehaviour
{
	public UILabel HeroName;
	public UILabel HeroRace;
	public string Race = string.Empty;
}
