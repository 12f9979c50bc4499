using System;

namespace Assets.Scrips.Modules.RsConfig
{
    /// <summary>
    /// What a frame snapshot saves; the bits go to the SDK as they are.
    /// </summary>
    [Flags]
    public enum PictureSaveType
    {
        Image = 1,
        PointCloud = 2,
        Imu = 4
    }
}
