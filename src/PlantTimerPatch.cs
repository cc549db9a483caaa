/*
 * Adds a "Ready in" line to a healthy planted crop's hover text, measured from the plant time
 * stored in its ZDO. Prepare binds the private GetGrowTime as a delegate and disables the patch
 * when it cannot be found.
 */
using System;
using HarmonyLib;
using ImprovedStations.Logic;

namespace ImprovedStations
{
    /// <summary>
    /// A planted crop, with how long until it is ripe. The grow time comes from Plant.GetGrowTime
    /// rather than being worked out again here.
    /// </summary>
    [HarmonyPatch(typeof(Plant), nameof(Plant.GetHoverText))]
    internal static class PlantTimerPatch
    {
        private static Func<Plant, float> GetGrowTime;

        private static bool Prepare()
        {
            var method = AccessTools.Method(typeof(Plant), "GetGrowTime");
            if (method == null)
            {
                ImprovedStationsPlugin.Log.LogError("Plant.GetGrowTime not found; plant timers disabled.");
                return false;
            }
            GetGrowTime = AccessTools.MethodDelegate<Func<Plant, float>>(method);
            return true;
        }

        [HarmonyPriority(Priority.Low)]
        private static void Postfix(Plant __instance, ref string __result, ZNetView ___m_nview, Plant.Status ___m_status)
        {
            if (!ImprovedStationsConfig.Plants.Value) return;
            if (string.IsNullOrEmpty(__result)) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;
            // Plants in any status other than Healthy get no line.
            if (___m_status != Plant.Status.Healthy) return;
            if (ZNet.instance == null) return;
            var zdo = ___m_nview.GetZDO();
            if (zdo == null) return;

            var plantTime = zdo.GetLong(ZDOVars.s_plantTime);
            // A zero plant time means none is stored, so there is no start to measure from.
            if (plantTime == 0L) return;

            // The stored value is in ticks and becomes a DateTime, subtracted from network time.
            var elapsed = (ZNet.instance.GetTime() - new DateTime(plantTime)).TotalSeconds;
            // For example, 1000 s elapsed of a 4000 s grow time gives "Ready in 50m 00s". Once
            // elapsed passes the grow time ReadyLine returns null, and the hover text is left as
            // it was.
            var line = StationForecasts.ReadyLine(elapsed, GetGrowTime(__instance));
            __result = HoverText.InsertAfterFirstLine(__result, line);
        }
    }
}
