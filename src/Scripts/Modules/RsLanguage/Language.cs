/*
 * Display languages; each value's number indexes a text's per-language array.
 */
namespace Assets.Scripts.Modules.RsLanguage
{
    public enum Language
    {
        Ch,
        En
    }
}
