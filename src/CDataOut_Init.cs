/// <summary>
/// The answer to NPCPropertyUpdate.Init; the enemy's values are kept in its m_props.
/// </summary>
public class CDataOut_Init
{
}
