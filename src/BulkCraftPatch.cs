using HarmonyLib;
using ImprovedStations.Logic;

namespace ImprovedStations
{
    /// <summary>
    /// Shift+Craft makes the whole queue under one progress bar whose length is
    /// m_multiCraftDuration; this sets that duration from the config.
    /// </summary>
    [HarmonyPatch(typeof(InventoryGui), nameof(InventoryGui.UpdateRecipe))]
    internal static class BulkCraftPatch
    {
        /// <summary>
        /// Null until the first prefix runs; from then on it holds the game's own duration.
        /// </summary>
        private static float? _vanillaDuration;

        private static void Prefix(InventoryGui __instance)
        {
            // Captured once, since otherwise the next prefix would read the configured value
            // back as the vanilla one.
            if (!_vanillaDuration.HasValue) _vanillaDuration = __instance.m_multiCraftDuration;
            // Written before every UpdateRecipe, so a change to the config or to server values
            // applies to the next craft.
            __instance.m_multiCraftDuration = BulkCraftRules.Duration(
                ImprovedStationsConfig.BulkEnabled.Value,
                ImprovedStationsConfig.BulkCraftSeconds.Value,
                _vanillaDuration.Value);
        }
    }
}
