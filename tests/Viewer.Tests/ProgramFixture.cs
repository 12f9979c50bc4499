using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>
    /// Starts the program once, as the player does, with the device reading a small points file.
    /// Shared by every test that needs the running program.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public const int PointCount = 3;

        private bool _levelLoaded;

        public ProgramFixture()
        {
            string dir = Path.Combine(Path.GetTempPath(), "viewer-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string pointsFile = Path.Combine(dir, "points.txt");
            File.WriteAllLines(pointsFile, new[] { "0 0 1 255 0 0", "1 0 2 0 255 0", "0 1 3 0 0 255" });
            Environment.SetEnvironmentVariable("SENSOR_POINTS_FILE", pointsFile);
            Environment.SetEnvironmentVariable("VIEWER_DATA_DIR", dir);

            SceneManager.sceneLoaded += OnSceneLoaded;
            Player.Program.RegisterScenes();
            Host.Boot("Main");
            for (var i = 0; i < 100 && !_levelLoaded; i++)
            {
                Host.Run(0.1f);
            }

            SceneManager.sceneLoaded -= OnSceneLoaded;
            Host.Run(0.5f);
        }

        /// <summary>
        /// A panel root of the SuperSensor level, found whether it is shown or not.
        /// </summary>
        public static GameObject Panel(string presenterName)
        {
            return GameObject.Find("UIBase/Canvas").transform.Find(presenterName).gameObject;
        }

        public void Dispose()
        {
            Host.Quit();
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            _levelLoaded |= scene.name == "SuperSensor";
        }
    }

    [CollectionDefinition(Name)]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
        public const string Name = "Program";
    }
}
