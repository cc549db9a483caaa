/*
 * Checks the mod's pure forecast rules against fixed inputs: the cooking, smelter, producer, ready
 * and fuel status lines, duration formatting, hover text insertion, the bulk craft duration
 * fallback, and producer progress read from a ZDO. The tests share no state. The last test builds
 * a ZNet with a set clock and a ZDO before it reads progress.
 */
using System.Collections.Generic;
using ImprovedStations.Logic;
using UnityEngine;
using Xunit;

namespace ImprovedStations.Tests
{
    public class RuleTests
    {
        /// <summary>Slots are given as status, seconds cooked and cook time, three numbers each.</summary>
        [Theory]
        [InlineData(true, "Done in 15s", 0d, 5d, 20d)]
        [InlineData(true, "Done in 30s", 0d, 0.2d, 30d, 0d, 0.9d, 30d)]
        [InlineData(true, "Next in 15s, all in 30s", 0d, 5d, 20d, 0d, 0d, 30d)]
        [InlineData(true, "<color=orange>Burns in 15s</color>", 1d, 25d, 20d, 2d, 0d, 20d)]
        [InlineData(true, "Done in 15s\n<color=orange>Burns in 15s</color>", 0d, 5d, 20d, 1d, 25d, 20d)]
        [InlineData(false, null, 1d, 25d, 20d)]
        public void CookingLine(bool canOvercook, string expected, params double[] slots)
        {
            var list = new List<CookSlot>();
            // Each slot takes three numbers, so slots.Length must be a multiple of three, or
            // slots[i + 2] reads past the end.
            for (var i = 0; i < slots.Length; i += 3)
                list.Add(new CookSlot { Status = (int)slots[i], Cooked = slots[i + 1], CookTime = slots[i + 2] });
            // In the first case, status 0 with 5 of 20 seconds cooked gives 15s left. In the burn
            // case, 25 of 20 gives 15s, so burning comes at twice the cook time, and the status 2
            // slot adds nothing.
            Assert.Equal(expected, StationForecasts.CookingLine(list, canOvercook));
        }

        /// <summary>30 s a unit, 10 banked, one fuel a unit: 20 s to the next unit.</summary>
        [Theory]
        [InlineData(3, 10, false, 1, "Next in 20s, all in 1m 20s")]
        [InlineData(1, 10, false, 1, "Done in 20s")]
        [InlineData(3, 2, false, 1, "Next in 20s, fuel lasts 1m 00s (2 of 3 finish)")]
        [InlineData(3, 0.5, false, 1, "Fuel lasts 15s (0 of 3 finish)")]
        [InlineData(0, 10, true, 1, "Next in 20s")]
        [InlineData(0, 10, false, 1, null)]
        [InlineData(3, 10, false, 0, null)]
        public void SmelterLine(int queued, double fuel, bool noInput, double power, string expected)
        {
            var state = new SmelterState
            {
                SecPerProduct = 30, BakeTimer = 10, Queued = queued, NoInputNeeded = noInput,
                UsesFuel = true, Fuel = fuel, FuelPerProduct = 1, Power = power,
            };
            // At 30 s a unit with one fuel a unit, fuel lasts fuel × 30 s: 2 gives 1m 00s and 0.5
            // gives 15s. With three queued, all finish at 20 + 2 × 30 = 80 s.
            Assert.Equal(expected, StationForecasts.SmelterLine(state));
        }

        [Fact]
        public void LinesForNothingToWaitFor()
        {
            Assert.Null(StationForecasts.ReadyLine(-1, 10));
            Assert.Null(StationForecasts.ReadyLine(11, 10));
            Assert.Null(StationForecasts.ProducerLine(60, 10, 4, 4));
            // A second argument past the first gives "Next in 0s" rather than a negative time.
            Assert.Equal("Next in 0s", StationForecasts.ProducerLine(60, 70, 3, 4));
            Assert.Null(StationForecasts.FuelLine(0, 3));
            Assert.Null(StationForecasts.FuelLine(5, 0));
        }

        [Theory]
        [InlineData(-5, "0s")]
        [InlineData(0.2, "1s")]
        [InlineData(59.1, "1m 00s")]
        [InlineData(3725, "1h 02m")]
        public void TimerFormatRoundsUp(double seconds, string expected)
        {
            // 59.1 rounds up to 60 and shows as 1m 00s. 3725 s, which is 1 h 2 m 5 s, shows only
            // hours and minutes.
            Assert.Equal(expected, TimerFormat.Duration(seconds));
        }

        [Theory]
        [InlineData("Name\nUse", "Line", "Name\nLine\nUse")]
        [InlineData("Name", "Line", "Name\nLine")]
        [InlineData("Name\nUse", null, "Name\nUse")]
        public void HoverTextPutsTheLineUnderTheName(string hover, string line, string expected)
        {
            Assert.Equal(expected, HoverText.InsertAfterFirstLine(hover, line));
        }

        [Theory]
        [InlineData(true, 2f, 2f)]
        [InlineData(true, 0f, 6f)]
        [InlineData(false, 2f, 6f)]
        public void BulkCraftFallsBackToTheGamesDuration(bool enabled, float configured, float expected)
        {
            // The third argument, 6, is used when the feature is off or the configured value is 0.
            Assert.Equal(expected, BulkCraftRules.Duration(enabled, configured, 6f));
        }

        /// <summary>A clock behind the stored time takes no progress back.</summary>
        [Theory]
        [InlineData(30, 40f)]
        [InlineData(-30, 10f)]
        public void ProducerProgressAddsTimeSinceLastChange(double secondsAgo, float expected)
        {
            var net = new GameObject("ZNet").AddComponent<ZNet>();
            // net.GetTime() below reads the clock set here.
            net.SetTimeSeconds(10000);
            var zdo = new ZDO();
            zdo.Set(ZDOVars.s_product, 10f);
            // The last change time is stored in ticks. With 30 s ago, progress is 10 + 30 = 40.
            // With a future time, it stays at 10.
            zdo.Set(ZDOVars.s_lastTime, net.GetTime().Ticks - (long)(secondsAgo * System.TimeSpan.TicksPerSecond));
            Assert.Equal(expected, ProducerProgress.Current(zdo));
        }
    }
}
