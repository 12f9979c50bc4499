// Stand-in for the engine's player: registers the scenes, runs the frame loop and takes commands on stdin.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using Assets.Scrips.Modules.RsComponents;
using Assets.Scrips.Modules.RsMain.Levels;
using UnityEngine;
using UnityEngine.UI;
using InputControl = Assets.Scripts.Module.InputControl.InputControl;
using MainBehaviour = Assets.Scrips.Modules.RsMain.Main;

namespace Player
{
    public static class Program
    {
        public static void RegisterScenes()
        {
            Host.RegisterScene("Main", () => new GameObject("Main").AddComponent<MainBehaviour>());
            Host.RegisterScene("Loading", () =>
            {
                var loading = new GameObject("Loading").AddComponent<LoadingLevel>();
                loading.sliderProgress = loading.transform.Find("Slider").GetComponent<Slider>();
            });
            Host.RegisterScene("SuperSensor", () =>
            {
                var main = new GameObject("MainCamera").transform.Find("MainCamera");
                main.gameObject.tag = "MainCamera";
                var camera = main.gameObject.AddComponent<Camera>();
                main.Find("PointCloudCamera").GetComponent<Camera>();
                main.gameObject.AddComponent<CameraProperty>().currentCamera = camera;
                var input = new GameObject("InputControl").AddComponent<InputControl>();
                input.obj = input.transform;
                input.modelCamera = camera;
            });
        }

        public static void Main()
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            // Standard output is the screen; whatever else writes to the console is log.
            TextWriter screen = Console.Out;
            Console.SetOut(Console.Error);
            RegisterScenes();
            Host.Boot("Main");
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!Host.QuitRequested)
            {
                if (lines.TryTake(out var line)) screen.Write(Host.Execute(line));
                else if (lines.IsCompleted) break;
                else Host.Run(0);
            }
            Application.Quit();
            Host.Quit();
            Environment.Exit(0);
        }
    }
}
