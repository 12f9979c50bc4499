namespace Assets.Scripts.Modules.RsLanguage
{
    /// <summary>
    /// Text ids that are named rather than numbered; they share the table with the numbered ones.
    /// </summary>
    public enum LanguageType
    {
        Yes = 26,
        NO = 28,
        LoadingPlayBack = 35
    }
}
