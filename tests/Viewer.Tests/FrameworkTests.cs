/*
 * Exercises the program's framework pieces one at a time. These are the EventDispatcher,
 * BasePresenterManager, CoroutineManager, ConfigGlobal with its colour table, and LanguageModel.
 * EventDispatcher is static, so each test removes every listener it added. RunToEnd drives a
 * coroutine to completion by pumping Host.Frame, and the ConfigGlobal tests use it to finish Init
 * before asserting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Assets.Libs.Common;
using Assets.Libs.Core;
using Assets.Libs.Core.Base.Managers;
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Core.Interface;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scripts.Modules.RsLanguage;
using UnityEngine;
using Xunit;

namespace Viewer.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// RunToEnd starts a wrapper coroutine that sets done only after the given routine has
        /// finished. It then pumps frames until done is set, and fails the test if done is still
        /// false.
        /// </summary>
        private static void RunToEnd(IEnumerator routine)
        {
            bool done = false;
            CoroutineManager.StartMonoCoroutine(Then(routine, () => done = true));
            // The 500-frame cap turns a routine that never ends into a failed assertion instead of
            // a hung test run.
            for (int i = 0; i < 500 && !done; i++)
            {
                Host.Frame();
            }
            Assert.True(done);
        }

        /// <summary>
        /// Yielding the started coroutine makes the wrapper wait for the whole nested routine, as
        /// the coroutine chain test checks, so after runs only once routine is done.
        /// </summary>
        private static IEnumerator Then(IEnumerator routine, Action after)
        {
            yield return CoroutineManager.StartMonoCoroutine(routine);
            after();
        }

        [Fact]
        public void EventDispatcherCallsListenersByArgumentCountUntilRemoved()
        {
            var calls = new List<string>();
            Action none = () => calls.Add("0");
            Action<float> one = f => calls.Add("1:" + f);
            Action<string, bool> two = (s, b) => calls.Add($"2:{s},{b}");
            Action<Vector2, string, bool> three = (v, s, b) => calls.Add($"3:{s},{b}");

            // Each event name gets one listener, and the listener's delegate type fixes how many
            // arguments TriggerEvent must pass for it.
            Assert.True(EventDispatcher.AddEventListener("T0", none));
            Assert.True(EventDispatcher.AddEventListener("T1", one));
            Assert.True(EventDispatcher.AddEventListener("T2", two));
            Assert.True(EventDispatcher.AddEventListener("T3", three));
            Assert.True(EventDispatcher.TriggerEvent("T0"));
            Assert.True(EventDispatcher.TriggerEvent("T1", 0.5f));
            Assert.True(EventDispatcher.TriggerEvent("T2", "a", true));
            Assert.True(EventDispatcher.TriggerEvent("T3", Vector2.zero, "b", false));
            // The listeners run inside TriggerEvent, so the list follows the trigger order.
            Assert.Equal(new[] { "0", "1:0.5", "2:a,True", "3:b,False" }, calls);

            Assert.True(EventDispatcher.RemoveEventListener("T0", none));
            Assert.True(EventDispatcher.RemoveEventListener("T1", one));
            Assert.True(EventDispatcher.RemoveEventListener("T2", two));
            Assert.True(EventDispatcher.RemoveEventListener("T3", three));
            // With its only listener gone, T1 triggers nothing and reports false, so the count
            // stays at 4.
            Assert.False(EventDispatcher.TriggerEvent("T1", 0.5f));
            Assert.Equal(4, calls.Count);
        }

        [Fact]
        public void EventDispatcherSurvivesThrowingListenersWrongTypesAndUnknownRemovals()
        {
            int calls = 0;
            Action<string> throws = s => throw new InvalidOperationException(s);
            Action<string> counts = s => calls++;
            EventDispatcher.AddEventListener("Hint", throws);
            EventDispatcher.AddEventListener("Hint", counts);

            // The throwing listener is registered first. counts still running, with TriggerEvent
            // returning true, shows one listener's exception does not stop the rest.
            Assert.True(EventDispatcher.TriggerEvent("Hint", "text"));
            Assert.Equal(1, calls);
            // "Hint" holds string listeners, so a float argument is refused. Adding a bool
            // listener to it is refused too, and so is removing from a name never used.
            Assert.False(EventDispatcher.TriggerEvent("Hint", 1f));
            Assert.False(EventDispatcher.AddEventListener<bool>("Hint", b => { }));
            Assert.False(EventDispatcher.RemoveEventListener<float>("Never", f => { }));

            // The dispatcher is static, so these listeners would otherwise fire in later tests.
            EventDispatcher.RemoveEventListener("Hint", throws);
            EventDispatcher.RemoveEventListener("Hint", counts);
        }

        /// <summary>
        /// The presenter counts its Update calls, and the manager's Update is expected to call it
        /// through IUpdate. The other overrides are left empty.
        /// </summary>
        private class FramePresenter : BasePresenter, IUpdate
        {
            public int updates;
            public void Update() => updates++;
            protected override void InitComponent() { }
            protected override void OnInitialized() { }
            protected override void AddEvent() { }
            protected override void RemoveEvent() { }
            protected override void PreDispose() { }
        }

        private class FrameManager : BasePresenterManager
        {
            protected override void Init() => AddPresenter<FramePresenter>("Frame", null, null);
        }

        [Fact]
        public void RemovedPresenterIsNoLongerFrameUpdated()
        {
            var manager = new FrameManager();
            manager.Create();
            var presenter = (FramePresenter)manager.GetPresenter("Frame");
            // One Update before removal and none after gives updates == 1.
            manager.Update();
            manager.RemovePresenter("Frame");
            manager.Update();
            Assert.Equal(1, presenter.updates);
        }

        [Fact]
        public void CoroutineChainWaitsForItsNestedCoroutine()
        {
            var order = new List<string>();
            IEnumerator Inner()
            {
                order.Add("inner");
                yield return new WaitForSeconds(0.1f);
                order.Add("inner done");
            }
            IEnumerator Outer()
            {
                order.Add("outer");
                yield return CoroutineManager.StartMonoCoroutine(Inner());
                order.Add("outer done");
            }

            CoroutineManager.StartMonoCoroutine(Outer());
            // Both coroutines run up to their first yield as they are started, so "outer" and
            // "inner" are already recorded before any frame.
            Assert.Equal(new[] { "outer", "inner" }, order);
            Host.Run(0.5f);
            // The 0.5 s run covers the 0.1 s wait, and "outer done" must come after "inner done".
            Assert.Equal(new[] { "outer", "inner", "inner done", "outer done" }, order);
        }

        [Fact]
        public void ConfigGlobalReadsShippedFilesAndKeepsAppId()
        {
            ConfigGlobal config = Singleton<ConfigGlobal>.Instance;
            // A comma-decimal locale still reads the colour map's dot decimals.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formats 0.5 as "0,5", so a culture-dependent parse of the colour map's dot
            // decimals would fail here.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                RunToEnd(config.Init());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.Equal(SdkRunMode.Slam, config.appConfig.runMode);
            Assert.Equal(10u, config.appConfig.slamFrameCount);
            // Entry 255 is expected to have red 0.5 to three decimals and full alpha.
            Assert.Equal(0.5f, ColorTable.intensityColors[255].r, 3);
            Assert.Equal(1f, ColorTable.intensityColors[255].a);

            // A second Init after GenerateAppId must keep the generated id, both in AppId and in
            // PlayerPrefs under "AppId". The uint is cast to int for both comparisons.
            uint id = config.GenerateAppId();
            RunToEnd(config.Init());
            Assert.Equal((int)id, config.AppId);
            Assert.Equal((int)id, PlayerPrefs.GetInt("AppId"));
        }

        [Fact]
        public void ShortIntensityColorMapLeavesTheTableBlank()
        {
            string path = Path.Combine(PathManager.Instance.GetStreamingAssetsPath(), "IntensityColorMap.txt");
            string shipped = File.ReadAllText(path);
            try
            {
                // A map of only two lines is too short, so the table must keep its 256 entries
                // with red and alpha left at 0.
                File.WriteAllText(path, "1 0 0\n0 1 0\n");
                RunToEnd(Singleton<ConfigGlobal>.Instance.Init());
                Assert.Equal(256, ColorTable.intensityColors.Length);
                Assert.Equal(0f, ColorTable.intensityColors[0].r);
                Assert.Equal(0f, ColorTable.intensityColors[0].a);
            }
            finally
            {
                // The shipped map is written back even on failure, because every later Init reads
                // this file.
                File.WriteAllText(path, shipped);
            }
        }

        [Fact]
        public void LanguageModelFollowsTheCurrentLanguageAndAnnouncesChanges()
        {
            Singleton<LanguageModel>.Instance.Init();
            int changes = 0;
            Action onChange = () => changes++;
            EventDispatcher.AddEventListener("SystemLanguageChange", onChange);
            try
            {
                // Setting the language twice must raise SystemLanguageChange twice, and entry 34
                // must follow it from "Back" to "返回".
                LanguageModel.CurLanguage = Language.En;
                Assert.Equal("Back", LanguageModel.GetCurLanguageValue(34));
                Assert.Equal("Yes", LanguageModel.GetCurLanguageValue(LanguageType.Yes));
                LanguageModel.CurLanguage = Language.Ch;
                Assert.Equal("返回", LanguageModel.GetCurLanguageValue(34));
                Assert.Equal(2, changes);
            }
            finally
            {
                EventDispatcher.RemoveEventListener("SystemLanguageChange", onChange);
            }
        }
    }
}
