// Stand-in for the sensor: the points file the SDK and HMI server stand-ins deliver (one `x y z r g b` a line).
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Assets.Plugins.SensorSdk.Scripts
{
    public static class PointsFile
    {
        /// <summary>The points of the file; blank, short and `#` lines are skipped.</summary>
        public static SdkPoint[] Read(string path)
        {
            float F(string v) => float.Parse(v, CultureInfo.InvariantCulture);
            return File.ReadAllLines(path).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(v => v.Length >= 6 && !v[0].StartsWith("#"))
                .Select(v => new SdkPoint { x = F(v[0]), y = F(v[1]), z = F(v[2]), r = byte.Parse(v[3]), g = byte.Parse(v[4]), b = byte.Parse(v[5]), a = 255 })
                .ToArray();
        }
    }
}
