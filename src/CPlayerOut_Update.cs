/// <summary>
/// What other systems (skills, healing, switching heroes) read back from a hero after a call.
/// </summary>
public class CPlayerOut_Update
{
}
