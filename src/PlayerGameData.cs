/// <summary>
/// Holds a player's hp and stamina, each created as a new DataFloat.
/// </summary>
public class PlayerGameData
{

	public DataFloat hp = new DataFloat ();
	public DataFloat stamina = new DataFloat ();

	public PlayerGameData ()
	{
	
	}
	
}
