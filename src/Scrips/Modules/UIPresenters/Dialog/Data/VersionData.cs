/*
 * Holds the SDK version in a static field and has empty Init and Dispose hooks.
 */
namespace Assets.Scrips.Modules.UIPresenters.Dialog.Data
{
    public class VersionData
    {
        public static string sdkVersion = string.Empty;

        public virtual void Init()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
