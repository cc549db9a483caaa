using System;
using System.Reflection;
using HarmonyLib;
using ImprovedStations;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The patches are process-wide, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImprovedStations.Tests
{
    /// <summary>Each test starts the plug-in as the loader does and unloads it after.</summary>
    public class JobTests : IDisposable
    {
        private readonly GameObject _loader = new GameObject("BepInEx_Manager");
        /// <summary>
        /// The clock's time in ticks; start and plant times are written as ticks before it.
        /// </summary>
        private readonly long _now;

        public JobTests()
        {
            _loader.AddComponent<ImprovedStationsPlugin>();
            var net = new GameObject("ZNet").AddComponent<ZNet>();
            net.SetTimeSeconds(10000);
            _now = net.GetTime().Ticks;
        }

        public void Dispose()
        {
            // When a test has already destroyed the loader, its component list is empty, so no
            // OnDestroy runs a second time.
            Object.Destroy(_loader);
        }

        private long MinutesAgo(double minutes)
        {
            return _now - TimeSpan.FromMinutes(minutes).Ticks;
        }

        private static T Station<T>(out ZDO zdo) where T : MonoBehaviour, new()
        {
            var gameObject = new GameObject(typeof(T).Name);
            zdo = gameObject.AddComponent<ZNetView>().GetZDO();
            return gameObject.AddComponent<T>();
        }

        /// <summary>The line under the first line of a hover text, or null when there is none.</summary>
        private static string Line(string hover)
        {
            var lines = hover.Split('\n');
            return lines.Length > 2 ? lines[1] : null;
        }

        private static string PrivateHover(object station, string method)
        {
            return (string)station.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(station, null);
        }

        private static void OtherModPostfix(ref string __result)
        {
            // Harmony hands the patched method's return value by ref; the appended mark shows
            // whether this patch still runs.
            __result += "!";
        }

        [Fact]
        public void UnloadRemovesOnlyThisPluginsPatches()
        {
            var fermenter = Station<Fermenter>(out var zdo);
            zdo.Set(ZDOVars.s_content, 1);
            zdo.Set(ZDOVars.s_startTime, MinutesAgo(10));
            // The 2400 s fermentation duration less the 600 s since the start time leaves 1800 s.
            Assert.Equal("Ready in 30m 00s", Line(fermenter.GetHoverText()));

            var other = new Harmony("other.mod");
            other.Patch(AccessTools.Method(typeof(Fermenter), nameof(Fermenter.GetHoverText)),
                postfix: new HarmonyMethod(typeof(JobTests), nameof(OtherModPostfix)));
            Object.Destroy(_loader);
            Assert.Equal("Fermenter\n[E] Add mead base!", fermenter.GetHoverText());
            // Takes the other patch off again, since patches are process-wide and later tests
            // expect the plain method.
            other.UnpatchAll(other.Id);
        }

        [Fact]
        public void BulkCraftTakesTheConfiguredSeconds()
        {
            var gui = new GameObject("InventoryGui").AddComponent<InventoryGui>();
            gui.UpdateRecipe(0f);
            Assert.Equal(2f, gui.m_multiCraftDuration);
            // The setting's range keeps the duration at half a second or more.
            ImprovedStationsConfig.BulkCraftSeconds.Value = 0.1f;
            gui.UpdateRecipe(0f);
            Assert.Equal(0.5f, gui.m_multiCraftDuration);
            ImprovedStationsConfig.BulkEnabled.Value = false;
            gui.UpdateRecipe(0f);
            Assert.Equal(6f, gui.m_multiCraftDuration);
        }

        [Fact]
        public void FermenterShowsTimeLeftUnlessInAWardOfAnother()
        {
            var fermenter = Station<Fermenter>(out var zdo);
            zdo.Set(ZDOVars.s_content, 1);
            zdo.Set(ZDOVars.s_startTime, MinutesAgo(10));
            Assert.Equal("Ready in 30m 00s", Line(fermenter.GetHoverText()));

            // The ward and the fermenter both sit at the origin, inside the default 32 m radius,
            // and the player is not permitted, so CheckAccess fails and no line is added.
            var ward = new GameObject("ward").AddComponent<PrivateArea>();
            Assert.Null(Line(fermenter.GetHoverText()));
            // OnDestroy takes the ward off the shared list, so later stations are not inside it.
            Object.Destroy(ward);
        }

        [Fact]
        public void SmelterAtHalfWindRunsOutOfFuelBeforeTheBatch()
        {
            var smelter = Station<Smelter>(out var zdo);
            smelter.m_windmill = new GameObject("windmill").AddComponent<Windmill>();
            smelter.m_windmill.m_power = 0.5f;
            zdo.Set(ZDOVars.s_queued, 3);
            zdo.Set(ZDOVars.s_bakeTimer, 10f);
            zdo.Set(ZDOVars.s_fuel, 2f);
            // At half power, 30 s per product takes 60 s, and with 10 s of it done, 40 s are left.
            // Two units of fuel at one per product last two products, 120 s, so two of the three
            // queued finish.
            Assert.Equal("Next in ~40s, fuel lasts ~2m 00s (2 of 3 finish)", Line(PrivateHover(smelter, "OnHoverAddFuel")));
        }

        [Theory]
        [InlineData(true, false, 1f, 1f, "needs roof")]
        [InlineData(false, true, 1f, 1f, "smoke blocked")]
        [InlineData(false, false, 0f, 1f, "no fuel")]
        [InlineData(false, false, 1f, 0f, "no wind or covered")]
        public void SmelterPausedForTheFirstReason(bool noRoof, bool smoke, float fuel, float power, string reason)
        {
            var smelter = Station<Smelter>(out var zdo);
            // A roof is required on every row, so m_haveRoof alone decides the roof check; each
            // row turns on one cause with the others clear.
            smelter.m_requiresRoof = true;
            smelter.m_haveRoof = !noRoof;
            smelter.m_blockedSmoke = smoke;
            smelter.m_windmill = new GameObject("windmill").AddComponent<Windmill>();
            smelter.m_windmill.m_power = power;
            zdo.Set(ZDOVars.s_queued, 1);
            zdo.Set(ZDOVars.s_fuel, fuel);
            Assert.Equal("<color=orange>Paused: " + reason + "</color>", Line(PrivateHover(smelter, "OnHoverAddOre")));
        }

        private static CookingStation Cooking(out ZDO zdo)
        {
            var station = Station<CookingStation>(out zdo);
            station.m_slots = new[] { new Transform(), new Transform() };
            station.m_conversion.Add(new CookingStation.ItemConversion
            {
                m_from = new GameObject("RawMeat").AddComponent<ItemDrop>(),
                m_to = new GameObject("CookedMeat").AddComponent<ItemDrop>(),
                m_cookTime = 25f,
            });
            return station;
        }

        [Fact]
        public void CookingStationShowsNextAllAndBurns()
        {
            var station = Cooking(out var zdo);
            zdo.Set("slot0", "RawMeat");
            zdo.Set("slot0", 5f);
            zdo.Set("slot1", "RawMeat");
            // Slot 0 is 5 s into the 25 s cook time, and slot 1 has no time set, so it is at 0:
            // next in 20 s, all in 25 s.
            Assert.Equal("Next in 20s, all in 25s", Line(station.HoverText()));
            station.m_fireLit = false;
            // With the fire out, the fuel switch's hover shows the pause.
            Assert.Equal("<color=orange>Paused: needs fire</color>", Line(PrivateHover(station, "OnHoverFuelSwitch")));

            var cooked = Cooking(out zdo);
            zdo.Set("slot0", "CookedMeat");
            zdo.Set("slot0", 30f);
            zdo.Set("slotstatus0", 1);
            // Cooked meat with status 1 at 30 s; the expected 20 s puts burning at 50 s, twice the
            // 25 s cook time.
            Assert.Equal("<color=orange>Burns in 20s</color>", Line(cooked.HoverText()));
        }

        [Fact]
        public void BeehiveShowsNextAndFullOrWrongBiome()
        {
            var hive = Station<Beehive>(out var zdo);
            zdo.Set(ZDOVars.s_level, 1);
            zdo.Set(ZDOVars.s_product, 200f);
            // 200 of 1200 s into the next unit leaves 1000 s, 16m 40s. Level 1 of 4 needs two more
            // whole units, 2400 s, for 3400 s in all, 56m 40s.
            Assert.Equal("Next in 16m 40s, full in 56m 40s", Line(hive.GetHoverText()));

            var wrong = Station<Beehive>(out zdo);
            wrong.m_rightBiome = false;
            Assert.Equal("<color=orange>Paused: wrong biome</color>", Line(wrong.GetHoverText()));
        }

        [Fact]
        public void SapCollectorShowsNextAndFullOrNoSapLeft()
        {
            var collector = Station<SapCollector>(out var zdo);
            collector.m_root = new GameObject("root").AddComponent<ResourceRoot>();
            zdo.Set(ZDOVars.s_product, 15f);
            // 60 s per unit with 15 s done leaves 45 s. Level 0 of 10 needs nine more units, 540
            // s, for 585 s in all, 9m 45s.
            Assert.Equal("Next in 45s, full in 9m 45s", Line(collector.GetHoverText()));
            collector.m_root.m_level = 0f;
            // An empty root fails CanDrain, and the line becomes the pause.
            Assert.Equal("<color=orange>Paused: no sap left</color>", Line(collector.GetHoverText()));
        }

        [Fact]
        public void PlantShowsTimeUntilRipe()
        {
            var plant = Station<Plant>(out var zdo);
            zdo.Set(ZDOVars.s_plantTime, MinutesAgo(20));
            // The 3000 s grow time less the 1200 s since planting leaves 1800 s.
            Assert.Equal("Ready in 30m 00s", Line(plant.GetHoverText()));
        }

        [Fact]
        public void FireplaceShowsHowLongTheFuelLasts()
        {
            var fire = Station<Fireplace>(out var zdo);
            zdo.Set(ZDOVars.s_fuel, 5f);
            // Five units of fuel at 3 s each last 15 s.
            Assert.Equal("Fuel lasts 15s", Line(fire.GetHoverText()));
        }

        [Fact]
        public void ShieldGeneratorShowsAttackCharge()
        {
            var shield = Station<ShieldGenerator>(out var zdo);
            zdo.Set(ZDOVars.s_startTime, MinutesAgo(5));
            // The 900 s charge time less the 300 s since the start leaves 600 s.
            Assert.Equal("Ready in 10m 00s", Line(shield.GetHoverText()));
        }

        [Fact]
        public void TrapShowsTimeUntilItCanBeArmed()
        {
            var trap = Station<Trap>(out var zdo);
            trap.m_armed = false;
            zdo.Set(ZDOVars.s_triggered, 9990f);
            // Triggered at 9990 s on a clock at 10000 s with a 60 s cooldown, 50 s are left.
            Assert.Equal("Ready in 50s", Line(trap.GetHoverText()));
        }

        [Fact]
        public void StationSwitchTurnsItsLineOffAtOnce()
        {
            var fire = Station<Fireplace>(out var zdo);
            zdo.Set(ZDOVars.s_fuel, 5f);
            ImprovedStationsConfig.Fireplaces.Value = false;
            Assert.Equal("Campfire\n[E] Add wood", fire.GetHoverText());
        }
    }
}
