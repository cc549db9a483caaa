/*
 * Constants giving the plugin's id, name and version, used by its BepInPlugin attribute and as its
 * Harmony id.
 */
namespace ImprovedStations
{
    internal static class ModInfo
    {
        public const string Guid = "com.altalix.improvedstations";
        public const string Name = "ImprovedStations";
        public const string Version = "0.1.1";
    }
}
