/*
 * Adds a line under the name in a beehive's hover text: the time to the next honey and to a full
 * hive, or a paused reason when the hive's biome or free-space check fails. Prepare binds the two
 * private Beehive checks as delegates once. The postfix leaves the text alone unless the feature
 * is on, the player has access at the hive and the hive is not yet full. It reuses one shared
 * cache of check results for the last hovered hive, then hands banked progress and honey level to
 * StationForecasts.
 */
using System;
using HarmonyLib;
using ImprovedStations.Logic;
using UnityEngine;

namespace ImprovedStations
{
    /// <summary>
    /// A beehive, with how long until the next drop, or that it has nothing to work with: the
    /// wrong biome or no open space around it.
    /// </summary>
    [HarmonyPatch(typeof(Beehive), nameof(Beehive.GetHoverText))]
    internal static class BeehiveTimerPatch
    {
        /// <summary>
        /// Cache lifetime in game seconds (Time.time); results older than this are queried again on
        /// the next hover.
        /// </summary>
        private const float CacheSeconds = 2f;

        private static Func<Beehive, bool> CheckBiome;
        private static Func<Beehive, bool> HaveFreeSpace;
        private static int cachedId;
        /// <summary>
        /// Negative infinity makes the first hover count as expired even when the hive's id equals
        /// the default cachedId of 0.
        /// </summary>
        private static float cachedAt = float.NegativeInfinity;
        private static bool cachedBiomeOk;
        private static bool cachedSpaceOk;

        /// <summary>
        /// Returning false makes Harmony skip this patch class, so the postfix never runs with null
        /// delegates.
        /// </summary>
        private static bool Prepare()
        {
            var checkBiome = AccessTools.Method(typeof(Beehive), "CheckBiome");
            var haveFreeSpace = AccessTools.Method(typeof(Beehive), "HaveFreeSpace");
            if (checkBiome == null || haveFreeSpace == null)
            {
                ImprovedStationsPlugin.Log.LogError("Beehive.CheckBiome or Beehive.HaveFreeSpace not found; beehive timers disabled.");
                return false;
            }
            CheckBiome = AccessTools.MethodDelegate<Func<Beehive, bool>>(checkBiome);
            HaveFreeSpace = AccessTools.MethodDelegate<Func<Beehive, bool>>(haveFreeSpace);
            return true;
        }

        /// <summary>
        /// Low priority runs this postfix after most others, so the line goes into text they have
        /// already changed.
        /// </summary>
        [HarmonyPriority(Priority.Low)]
        private static void Postfix(Beehive __instance, ref string __result, ZNetView ___m_nview)
        {
            if (!ImprovedStationsConfig.Beehives.Value) return;
            if (string.IsNullOrEmpty(__result)) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;
            if (!PrivateArea.CheckAccess(__instance.transform.position, 0f, false, false)) return;

            var zdo = ___m_nview.GetZDO();
            if (zdo == null) return;
            var level = zdo.GetInt(ZDOVars.s_level);
            if (level >= __instance.m_maxHoney) return;

            // Both queries are kept for a couple of seconds per hive instead of being run on every hover.
            var id = __instance.GetInstanceID();
            // Only one hive is cached, so hovering a different hive discards the previous results
            // at once.
            if (id != cachedId || Time.time - cachedAt > CacheSeconds)
            {
                cachedBiomeOk = CheckBiome(__instance);
                // Free space is queried only when the biome is fine, since the wrong-biome reason
                // is shown first anyway.
                cachedSpaceOk = cachedBiomeOk && HaveFreeSpace(__instance);
                cachedId = id;
                cachedAt = Time.time;
            }

            string line;
            // For example, m_secPerUnit 1200, progress 300, level 2 and max 4 give 900 s to the
            // next unit plus 1200 s for the one after it, shown as "Next in 15m 00s, full in 35m
            // 00s".
            if (!cachedBiomeOk) line = StationForecasts.PausedLine("wrong biome");
            else if (!cachedSpaceOk) line = StationForecasts.PausedLine("needs open space");
            else line = StationForecasts.ProducerLine(__instance.m_secPerUnit,
                ProducerProgress.Current(zdo), level, __instance.m_maxHoney);

            __result = HoverText.InsertAfterFirstLine(__result, line);
        }
    }
}
