/// <summary>
/// 背景音乐: the music ids of the sound table (Audios), played by AudioManager.
/// The cave tracks run from CaveLvl1 to CaveLvl5 in a row; the table holds two of them.
/// </summary>
public enum BackgroundType
{
	Menu = 301,
	CaveLvl1 = 302,
	CaveLvl5 = 303,
	SoloBossCave = 304,
}
