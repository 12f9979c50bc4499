/*
 * Level kinds; None is 0, the default of an unset field.
 */
namespace Assets.Scrips.Modules.RsMain.Levels.LevelUtils
{
    public enum LevelType
    {
        None,
        SuperSensor
    }
}
