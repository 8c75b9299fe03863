namespace VeldaRel.ArmourWarrior.UI
{
    /// <summary>
    /// Which text the shared text window shows.
    /// </summary>
    public enum COMMONTEXTTYPE
    {
        ABOUT,
        HELP,
    }
}
