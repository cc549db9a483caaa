/*
 * Adds a cooking timer, a burn warning or a paused reason to a cooking station's or oven's hover
 * text. The postfix is attached to both HoverText and OnHoverFuelSwitch, and it runs only if
 * Prepare could bind the private IsFireLit check. It reads every slot from the ZDO and keeps the
 * unburnt ones whose item matches a conversion as CookSlot records. It also notes whether any slot
 * is still uncooked, and leaves the wording to StationForecasts.CookingLine.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using ImprovedStations.Logic;
using UnityEngine;

namespace ImprovedStations
{
    /// <summary>
    /// A cooking station or oven, with how long until its next item is done, how long until the
    /// one that will take longest is, and when the cooked ones will burn if they can keep going.
    /// </summary>
    [HarmonyPatch]
    internal static class CookingTimerPatch
    {
        private static Func<CookingStation, bool> IsFireLit;

        private static bool Prepare()
        {
            var fireLit = AccessTools.Method(typeof(CookingStation), "IsFireLit");
            if (fireLit == null)
            {
                ImprovedStationsPlugin.Log.LogError("CookingStation.IsFireLit not found; cooking timers disabled.");
                return false;
            }
            // Bound once here so that each hover calls the private check without reflection; on
            // failure Prepare returns false and Harmony skips the class.
            IsFireLit = AccessTools.MethodDelegate<Func<CookingStation, bool>>(fireLit);
            return true;
        }

        private static IEnumerable<MethodBase> TargetMethods()
        {
            yield return AccessTools.Method(typeof(CookingStation), nameof(CookingStation.HoverText));
            yield return AccessTools.Method(typeof(CookingStation), "OnHoverFuelSwitch");
        }

        [HarmonyPriority(Priority.Low)]
        private static void Postfix(CookingStation __instance, ref string __result, ZNetView ___m_nview)
        {
            if (!ImprovedStationsConfig.CookingStations.Value) return;
            if (string.IsNullOrEmpty(__result)) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;

            var slots = __instance.m_slots;
            if (slots == null || slots.Length == 0) return;

            var zdo = ___m_nview.GetZDO();
            if (zdo == null) return;

            // Created only on the first matched slot, so null below means no slot could be timed.
            List<CookSlot> cooking = null;
            var waiting = false;
            for (var i = 0; i < slots.Length; i++)
            {
                // A slot's item name is a string under "slot" plus its index, its cook progress a
                // float under the same key, and its status an int under "slotstatus" plus the
                // index.
                var item = zdo.GetString("slot" + i);
                if (string.IsNullOrEmpty(item)) continue;
                var status = zdo.GetInt("slotstatus" + i);
                if (status == CookSlot.Burnt) continue;
                // Set before the conversion lookup, so an uncooked item with no matching
                // conversion can still produce a paused line.
                if (status == CookSlot.NotDone) waiting = true;
                var conversion = FindConversion(__instance, item);
                if (conversion == null) continue;
                (cooking ?? (cooking = new List<CookSlot>())).Add(new CookSlot
                {
                    Status = status,
                    Cooked = zdo.GetFloat("slot" + i),
                    CookTime = conversion.m_cookTime,
                });
            }

            // With no timed slot and no uncooked item there is nothing to report.
            if (cooking == null && !waiting) return;
            var fuel = zdo.GetFloat(ZDOVars.s_fuel);
            // Because && binds tighter than ||, heat means either a lit fire on a fire station, or
            // loaded fuel on a fuel station that burns fuel while empty or has something uncooked.
            var heat = __instance.m_requireFire && IsFireLit(__instance)
                       || __instance.m_useFuel && fuel > 0f && (__instance.m_useFueldWhileEmpty || waiting);
            string line;
            // Without heat only an uncooked item earns a paused line: "no fuel" for a fuel station
            // with an empty tank, otherwise "needs fire". Null lines leave the hover unchanged.
            // With heat, two uncooked slots 10 s and 40 s from done give "Next in 10s, all in
            // 40s".
            if (!heat && waiting) line = StationForecasts.PausedLine(__instance.m_useFuel && fuel <= 0 ? "no fuel" : "needs fire");
            else if (!heat) line = null;
            else if (cooking == null) line = null;
            else line = StationForecasts.CookingLine(cooking, __instance.m_canOvercookItems);

            __result = HoverText.InsertAfterFirstLine(__result, line);
        }

        /// <summary>
        /// Returns the first conversion in list order whose input or output prefab name equals the
        /// item, so raw and cooked items map to the same cook time. Null entries are skipped, and a
        /// null list or no match gives null.
        /// </summary>
        private static CookingStation.ItemConversion FindConversion(CookingStation station, string itemName)
        {
            var conversions = station.m_conversion;
            if (conversions == null) return null;
            for (var n = 0; n < conversions.Count; n++)
            {
                var conversion = conversions[n];
                if (conversion == null) continue;
                if (conversion.m_from != null && conversion.m_from.gameObject.name == itemName) return conversion;
                if (conversion.m_to != null && conversion.m_to.gameObject.name == itemName) return conversion;
            }
            return null;
        }
    }
}
