using System.Collections.Generic;

/// <summary>
/// The result of one attack: the damage dealt (0 on a miss or dodge), and whether it missed,
/// was dodged or was a critical hit (IsOngoing), and whether the one struck died of it. When the
/// hero's hit kills an enemy, DropItems holds the pickups it drops and Exp the exp it gives.
/// </summary>
public class CDataOut_Update
{
	public int Damage;
	public bool IsMiss;
	public bool IsDodge;
	public bool IsOngoing;
	public bool IsDead;
	public List<CDataOut_DropItem> DropItems = new List<CDataOut_DropItem>();
	public int Exp;
}
