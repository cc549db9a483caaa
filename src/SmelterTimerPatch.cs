/*
 * Adds a timer or a paused reason to a smelter's hover text. The postfix is attached to the three
 * hover handlers for adding ore, adding fuel and emptying ore. It copies the station's settings
 * and ZDO values into a SmelterState. Power comes from the attached windmill, which also marks the
 * times approximate, or is 1 without one. The state goes to StationForecasts.SmelterLine when no
 * pause reason applies.
 */
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using ImprovedStations.Logic;

namespace ImprovedStations
{
    /// <summary>
    /// A smelter, kiln or charcoal kiln, with how long until the next unit is done and how long the
    /// batch takes, accounting for the power of the windmill it draws from.
    /// </summary>
    [HarmonyPatch]
    internal static class SmelterTimerPatch
    {
        private static IEnumerable<MethodBase> TargetMethods()
        {
            yield return AccessTools.Method(typeof(Smelter), "OnHoverAddOre");
            yield return AccessTools.Method(typeof(Smelter), "OnHoverAddFuel");
            yield return AccessTools.Method(typeof(Smelter), "OnHoverEmptyOre");
        }

        [HarmonyPriority(Priority.Low)]
        private static void Postfix(Smelter __instance, ref string __result,
            ZNetView ___m_nview, bool ___m_haveRoof, bool ___m_blockedSmoke)
        {
            if (!ImprovedStationsConfig.Smelters.Value) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;

            var zdo = ___m_nview.GetZDO();
            var windmill = __instance.m_windmill;
            // A station with no ore capacity counts as needing no input, and SmelterLine then
            // shows only the next unit.
            var state = new SmelterState
            {
                SecPerProduct = __instance.m_secPerProduct,
                BakeTimer = zdo.GetFloat(ZDOVars.s_bakeTimer),
                Queued = zdo.GetInt(ZDOVars.s_queued),
                NoInputNeeded = __instance.m_maxOre == 0,
                UsesFuel = __instance.m_maxFuel > 0,
                Fuel = zdo.GetFloat(ZDOVars.s_fuel),
                FuelPerProduct = __instance.m_fuelPerProduct,
                Power = windmill != null ? windmill.GetPowerOutput() : 1d,
                Approximate = windmill != null,
            };

            // For example, 30 s per unit, 10 s banked, 3 queued, 2 fuel at 1 per unit and full
            // power give 20 s to the next unit and 80 s for all three. The fuel covers only 60 s,
            // so two units finish: "Next in 20s, fuel lasts 1m 00s (2 of 3 finish)".
            string line;
            // Only a station with queued ore, or one that needs none, gets a line. Pause reasons
            // are tried as roof, smoke, fuel, then wind, and the first that applies wins.
            if (state.Queued > 0 || state.NoInputNeeded)
            {
                if (__instance.m_requiresRoof && !___m_haveRoof) line = StationForecasts.PausedLine("needs roof");
                else if (___m_blockedSmoke) line = StationForecasts.PausedLine("smoke blocked");
                else if (state.UsesFuel && state.Fuel <= 0) line = StationForecasts.PausedLine("no fuel");
                else if (windmill != null && state.Power <= 0d) line = StationForecasts.PausedLine("no wind or covered");
                else line = StationForecasts.SmelterLine(state);
            }
            else line = null;
            __result = HoverText.InsertAfterFirstLine(__result, line);
        }
    }
}
