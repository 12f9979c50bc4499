// Command line of the HMI server stand-in: HmiServer [POINTS_FILE], else env SENSOR_POINTS_FILE; runs until killed.
using System;
using System.Threading;

namespace HmiServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string pointsFile = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SENSOR_POINTS_FILE");
            if (string.IsNullOrEmpty(pointsFile))
            {
                Console.Error.WriteLine("usage: HmiServer POINTS_FILE (or set SENSOR_POINTS_FILE)");
                return 1;
            }

            new HmiServerStandIn(29095, 29097, pointsFile).Start();
            Console.WriteLine($"HMI server stand-in on 127.0.0.1:29095 (command) and 127.0.0.1:29097 (render), points from {pointsFile}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
