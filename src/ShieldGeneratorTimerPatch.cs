/*
 * Adds a "Ready in" line for a shield generator's attack charge when attacks are enabled. The
 * postfix is attached to both GetHoverText and OnHoverAddFuel. Elapsed time is network time minus
 * the start time, in ticks, held in the ZDO.
 */
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using ImprovedStations.Logic;

namespace ImprovedStations
{
    /// <summary>
    /// A shield generator with its attack enabled, with how long until the attack charge is ready.
    /// </summary>
    [HarmonyPatch]
    internal static class ShieldGeneratorTimerPatch
    {
        private static IEnumerable<MethodBase> TargetMethods()
        {
            yield return AccessTools.Method(typeof(ShieldGenerator), nameof(ShieldGenerator.GetHoverText));
            yield return AccessTools.Method(typeof(ShieldGenerator), "OnHoverAddFuel");
        }

        [HarmonyPriority(Priority.Low)]
        private static void Postfix(ShieldGenerator __instance, ref string __result, ZNetView ___m_nview)
        {
            if (!ImprovedStationsConfig.ShieldGenerators.Value) return;
            if (string.IsNullOrEmpty(__result)) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;
            if (!__instance.m_enableAttack || ZNet.instance == null) return;
            var zdo = ___m_nview.GetZDO();
            if (zdo == null) return;

            var start = zdo.GetLong(ZDOVars.s_startTime);
            // A start time of zero or less means none is stored, so nothing is timed.
            if (start <= 0L) return;

            var elapsed = (ZNet.instance.GetTime() - new System.DateTime(start)).TotalSeconds;
            // Once the charge time has passed, ReadyLine gives null and the hover text is left
            // alone; 30 s into a 90 s charge gives "Ready in 1m 00s".
            var line = StationForecasts.ReadyLine(elapsed, __instance.m_attackChargeTime);
            __result = HoverText.InsertAfterFirstLine(__result, line);
        }
    }
}
