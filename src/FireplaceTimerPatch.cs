/*
 * Adds how long the loaded fuel lasts to the hover text of a burning fire that consumes fuel.
 */
using HarmonyLib;
using ImprovedStations.Logic;

namespace ImprovedStations
{
    /// <summary>
    /// A fireplace, torch or brazier, with how long the fuel in it lasts.
    /// </summary>
    [HarmonyPatch(typeof(Fireplace), nameof(Fireplace.GetHoverText))]
    internal static class FireplaceTimerPatch
    {
        [HarmonyPriority(Priority.Low)]
        private static void Postfix(Fireplace __instance, ref string __result, ZNetView ___m_nview)
        {
            if (!ImprovedStationsConfig.Fireplaces.Value) return;
            if (string.IsNullOrEmpty(__result)) return;
            if (___m_nview == null || !___m_nview.IsValid()) return;
            // Fires with infinite fuel and unlit fires have no countdown, so they are skipped.
            if (__instance.m_infiniteFuel || !__instance.IsBurning()) return;

            var zdo = ___m_nview.GetZDO();
            if (zdo == null) return;

            // Fuel times seconds per fuel: 3.5 fuel at 5000 s each gives 17500 s, shown as "Fuel
            // lasts 4h 51m".
            __result = HoverText.InsertAfterFirstLine(
                __result,
                StationForecasts.FuelLine(zdo.GetFloat(ZDOVars.s_fuel), __instance.m_secPerFuel));
        }
    }
}
