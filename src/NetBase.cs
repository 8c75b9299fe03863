/// <summary>
/// The battle's network link. This game plays its battles alone, so it holds nothing.
/// </summary>
public class NetBase
{
}
