/*
 * Adds a "Ready in" line to the hover text of a fermenter that holds content and sits under a
 * roof, measured as network time since fermentation started against the fermenter's duration.
 */
using HarmonyLib;
using ImprovedStations.Logic;
using UnityEngine;

namespace ImprovedStations
{
    /// <summary>
    /// A fermenter, with how long until what is in it is drinkable.
    /// </summary>
    [HarmonyPatch(typeof(Fermenter), nameof(Fermenter.GetHoverText))]
    internal static class FermenterTimerPatch
    {
        [HarmonyPriority(Priority.Low)]
        private static void Postfix(Fermenter __instance, ref string __result,
            ZNetView ___m_nview, bool ___m_exposed, bool ___m_hasRoof)
        {
            if (!ImprovedStationsConfig.Fermenters.Value) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;
            // Exposed or roofless fermenters get no timer.
            if (ZNet.instance == null || ___m_exposed || !___m_hasRoof) return;
            if (!PrivateArea.CheckAccess(__instance.transform.position, 0f, false, false)) return;

            var zdo = ___m_nview.GetZDO();
            // A content value of 0 means empty, so there is nothing to time.
            if (zdo.GetInt(ZDOVars.s_content) == 0) return;

            var startTime = zdo.GetLong(ZDOVars.s_startTime);
            // A zero start time gives -1, which ReadyLine turns into no line. Otherwise the stored
            // ticks become a DateTime: started 600 s ago with a 2400 s duration shows "Ready in
            // 30m 00s".
            var elapsed = startTime == 0L
                ? -1d
                : (ZNet.instance.GetTime() - new System.DateTime(startTime)).TotalSeconds;

            __result = HoverText.InsertAfterFirstLine(
                __result,
                StationForecasts.ReadyLine(elapsed, __instance.m_fermentationDuration));
        }
    }
}
