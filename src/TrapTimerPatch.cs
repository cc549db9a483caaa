/*
 * Adds a re-arm countdown to the hover text of a trap that is cooling down and not armed, shown
 * only to players with access at its position.
 */
using HarmonyLib;
using ImprovedStations.Logic;

namespace ImprovedStations
{
    /// <summary>
    /// A trap that has gone off, with how long until it can be armed again.
    /// </summary>
    [HarmonyPatch(typeof(Trap), nameof(Trap.GetHoverText))]
    internal static class TrapTimerPatch
    {
        [HarmonyPriority(Priority.Low)]
        private static void Postfix(Trap __instance, ref string __result, ZNetView ___m_nview)
        {
            if (!ImprovedStationsConfig.Traps.Value) return;
            if (string.IsNullOrEmpty(__result)) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;
            if (ZNet.instance == null) return;
            // Only a trap that is cooling down and not yet armed has a re-arm time to show.
            if (!__instance.IsCoolingDown() || __instance.IsArmed()) return;
            if (!PrivateArea.CheckAccess(__instance.transform.position, 0f, false, false)) return;

            var zdo = ___m_nview.GetZDO();
            if (zdo == null) return;

            // The trigger time is stored as a float of network-time seconds, so no DateTime
            // conversion is needed: a trap triggered 5 s ago with a 20 s cooldown shows "Ready in
            // 15s".
            var elapsed = ZNet.instance.GetTimeSeconds() - zdo.GetFloat(ZDOVars.s_triggered);
            __result = HoverText.InsertAfterFirstLine(
                __result,
                StationForecasts.ReadyLine(elapsed, __instance.m_rearmCooldown));
        }
    }
}
