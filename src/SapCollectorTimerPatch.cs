using HarmonyLib;
using ImprovedStations.Logic;

namespace ImprovedStations
{
    /// <summary>
    /// A sap collector, with how long until its next drop, or that there will be none because
    /// its root has no sap left to give.
    /// </summary>
    [HarmonyPatch(typeof(SapCollector), nameof(SapCollector.GetHoverText))]
    internal static class SapCollectorTimerPatch
    {
        [HarmonyPriority(Priority.Low)]
        private static void Postfix(SapCollector __instance, ref string __result,
            ZNetView ___m_nview, ResourceRoot ___m_root)
        {
            if (!ImprovedStationsConfig.SapCollectors.Value) return;
            if (string.IsNullOrEmpty(__result)) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;
            // Without its root the collector cannot be asked whether sap is left, so nothing is
            // added.
            if (___m_root == null) return;

            var zdo = ___m_nview.GetZDO();
            if (zdo == null) return;

            var level = zdo.GetInt(ZDOVars.s_level);
            if (level >= __instance.m_maxLevel) return;

            __result = HoverText.InsertAfterFirstLine(
                __result,
                ___m_root.CanDrain(1f)
                    ? StationForecasts.ProducerLine(__instance.m_secPerUnit, ProducerProgress.Current(zdo), level, __instance.m_maxLevel)
                    : StationForecasts.PausedLine("no sap left"));
        }
    }
}
