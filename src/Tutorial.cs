/// <summary>
/// Has no members; its shared Instance comes from Singleton&lt;Tutorial&gt;.
/// </summary>
public class Tutorial : Singleton<Tutorial>
{
}
