/*
 * Drives scene components through the program's frame loop with clicks and simulated time, then
 * checks TimeUtil's time stamp conversions. Each component test builds its objects on a fresh
 * GameObject, acts through Host.Execute and Host.Run, asserts on counters the listeners keep, and
 * ends by destroying the object and running one more frame. The class joins the Program
 * collection, so it shares the one running program and its singletons with the other tests there.
 */
using System;
using Assets.Libs.Core;
using Assets.Scrips.Modules.RsAudio;
using Assets.Scrips.Modules.RsCommon.UnityTimer;
using Assets.Scrips.Modules.RsComponents;
using Assets.Scrips.RsUtils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Viewer.Tests
{
    /// <summary>
    /// Components the scene would hold, run in the program's frame loop, and the time stamp rules.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class ComponentTests
    {
        [Fact]
        public void ButtonExtensionTellsSingleFromDoubleClicksAndIgnoresADisabledButton()
        {
            var button = new GameObject("ButtonExtension").AddComponent<ButtonExtension>();
            int single = 0, twice = 0;
            button.onClick.AddListener(() => single++);
            button.OnDoubleClick.AddListener(() => twice++);

            // Clicks within 0.3 s of each other count up; the third of a quick run fires nothing.
            for (var i = 0; i < 3; i++)
            {
                Host.Execute("click ButtonExtension");
            }

            // The three quick clicks give (1, 1): the first fires onClick and the second fires
            // OnDoubleClick.
            Assert.Equal((1, 1), (single, twice));
            button.interactable = false;
            // Waiting 0.4 s puts the next click outside the 0.3 s window, so an enabled button
            // would fire onClick again. The counts staying at (1, 1) therefore show the click was
            // dropped because interactable is false.
            Host.Run(0.4f);
            Host.Execute("click ButtonExtension");
            Assert.Equal((1, 1), (single, twice));
            Object.Destroy(button.gameObject);
            // The extra frame gives the Destroy call a frame to be carried out in, so the object
            // does not linger into the next test.
            Host.Frame();
        }

        [Fact]
        public void ButtonMultipleClickFiresFromTheFifthQuickClickAndASlowClickStartsOver()
        {
            var multiple = new GameObject("MultipleClick").AddComponent<ButtonMultipleClick>();
            var fired = 0;
            multiple.AddListener(() => fired++);
            for (var i = 0; i < 5; i++)
            {
                // The assertion runs before each click, so clicks one to four must fire nothing,
                // and only the fifth raises fired to 1.
                Assert.Equal(0, fired);
                Host.Execute("click MultipleClick");
            }

            Assert.Equal(1, fired);
            // After 0.7 s of quiet the count starts over, so this single click is the first of a
            // new run and fires nothing.
            Host.Run(0.7f);
            Host.Execute("click MultipleClick");
            Assert.Equal(1, fired);
            Object.Destroy(multiple.gameObject);
            Host.Frame();
        }

        [Fact]
        public void SceneComponentsAndTimersRunInTheFrameLoop()
        {
            var go = new GameObject("Components");
            Image light = go.transform.Find("Light").GetComponent<Image>();
            go.AddComponent<BorderLight>();
            var bar = go.AddComponent<AsyncProgressBarAmount>();
            bar.imageFirst = go.transform.Find("First").GetComponent<Image>();
            bar.imageSecond = go.transform.Find("Second").GetComponent<Image>();
            // The first bar's 0.3 is expected to appear on the second bar after the run.
            bar.imageFirst.fillAmount = 0.3f;
            var audio = go.AddComponent<AudioManager>();
            var timer = new UnityTimerItem();
            var ticks = 0;
            // A 0.2 s timer over 0.5 s would tick at 0.2 s and 0.4 s. The assertion accepts 1 or 2
            // ticks, depending on where the frame steps fall.
            timer.Init(0.2f, () => ticks++);
            Singleton<UnityTimerManager>.Instance.AddUnityTimerItem(timer);

            Host.Run(0.5f);
            // The timer is removed before asserting because the UnityTimerManager singleton
            // outlives this test and would keep calling it.
            Singleton<UnityTimerManager>.Instance.RemoveUnityTimerItem(timer);
            // BorderLight is expected to have moved the image's alpha off the opaque 1 of
            // Color.white, into 0.5 to 0.95.
            Assert.InRange(light.color.a, 0.5f, 0.95f);
            Assert.Equal(0.3f, bar.imageSecond.fillAmount);
            Assert.Same(audio, AudioManager.Instance());
            Assert.InRange(ticks, 1, 2);
            Object.Destroy(go);
            Host.Frame();
        }

        [Fact]
        public void LinuxTimeStampsOfNowAreUnixTimeAndAnOutOfRangeTimeStringGivesMinValue()
        {
            long unix = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // The nanosecond stamp divided by 1e9 gives whole seconds. The upper bound unix + 1
            // allows the second to roll over between the two reads.
            Assert.InRange((long)(TimeUtil.GetLinuxTimeStampUlongFromDateTimeNow() / 1000000000UL), unix, unix + 1);
            Assert.InRange((long)TimeUtil.GetLinuxTimeStampUlongFromDateTimeNowTotalSeconds(), unix, unix + 1);
            // 1700000000 s × 1e9 + 5 ns = 1700000000000000005 ns.
            Assert.Equal(1700000000000000005UL, TimeUtil.GetNsTimeFromUint(1700000000, 5));
            // Month 13 cannot be parsed, and the result is expected to be DateTime.MinValue rather
            // than an exception.
            Assert.Equal(DateTime.MinValue, TimeUtil.GetTimeFromString("2020-13-01-00-00-00"));
        }
    }
}
