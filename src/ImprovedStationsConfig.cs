/*
 * Holds the mod's BepInEx config entries. The patches read these entries through Value on every
 * call, so changed settings apply on the next hover or craft without rebinding. Bind must run
 * before any patch reads a field, and the plugin calls it in Awake ahead of patching. The two
 * bulk-crafting entries are flagged admin-only, while the nine station-timer toggles are plain
 * booleans that default to on.
 */
using BepInEx.Configuration;

namespace ImprovedStations
{
    /// <summary>
    /// Every field stays null until Bind runs.
    /// </summary>
    internal static class ImprovedStationsConfig
    {
        public static ConfigEntry<bool> BulkEnabled;
        /// <summary>
        /// BepInEx keeps this within the 0.5 to 6 second range given in Bind; BulkCraftRules falls
        /// back to the vanilla duration when it is not positive.
        /// </summary>
        public static ConfigEntry<float> BulkCraftSeconds;

        public static ConfigEntry<bool> Fermenters;
        public static ConfigEntry<bool> Smelters;
        public static ConfigEntry<bool> CookingStations;
        public static ConfigEntry<bool> Beehives;
        public static ConfigEntry<bool> SapCollectors;
        public static ConfigEntry<bool> Plants;
        public static ConfigEntry<bool> Fireplaces;
        public static ConfigEntry<bool> ShieldGenerators;
        public static ConfigEntry<bool> Traps;

        /// <summary>
        /// Binding a section and key already in the config file returns the saved value rather than
        /// the default shown here.
        /// </summary>
        public static void Bind(ConfigFile config)
        {
            BulkEnabled = config.Bind("1 - Bulk crafting", "Enabled", true,
                AdminOnly("Shift+Craft makes the whole batch in one short progress bar."));
            BulkCraftSeconds = config.Bind("1 - Bulk crafting", "BulkCraftSeconds", 2f,
                AdminOnly("Seconds one Shift+Craft bulk craft takes (vanilla is 6).",
                    new AcceptableValueRange<float>(0.5f, 6f)));

            // Each toggle below is checked first in its station's postfix, and when it is off the
            // hover text is left exactly as the game built it.
            Fermenters = config.Bind("2 - Station timers", "Fermenters", true,
                "Show the time left on fermenters in the hover text.");
            Smelters = config.Bind("2 - Station timers", "Smelters", true,
                "Show the time left on smelters, kilns and furnaces in the hover text.");
            CookingStations = config.Bind("2 - Station timers", "CookingStations", true,
                "Show the time left on cooking stations and ovens in the hover text.");
            Beehives = config.Bind("2 - Station timers", "Beehives", true,
                "Show the time left on beehives in the hover text.");
            SapCollectors = config.Bind("2 - Station timers", "SapCollectors", true,
                "Show the time left on sap collectors in the hover text.");
            Plants = config.Bind("2 - Station timers", "Plants", true,
                "Show the time until planted crops are ripe in the hover text.");
            Fireplaces = config.Bind("2 - Station timers", "Fireplaces", true,
                "Show how long the fuel lasts on fireplaces, torches and braziers in the hover text.");
            ShieldGenerators = config.Bind("2 - Station timers", "ShieldGenerators", true,
                "Show the attack charge time on shield generators in the hover text.");
            Traps = config.Bind("2 - Station timers", "Traps", true,
                "Show the re-arm time on traps in the hover text.");
        }

        /// <summary>
        /// Wraps a description and an optional accepted range together with attributes that mark
        /// the entry admin-only for a configuration manager.
        /// </summary>
        private static ConfigDescription AdminOnly(string description,
            AcceptableValueBase range = null)
        {
            return new ConfigDescription(description, range,
                new ConfigurationManagerAttributes { IsAdminOnly = true });
        }
    }
}
