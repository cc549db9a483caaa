// Stand-in for the one Harmony member that the loader's own Harmony has and Lib.Harmony from NuGet
// lacks; it hands on to Lib.Harmony.
namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        /// <summary>Removes the patches made under this instance's id, and no other's.</summary>
        public static void UnpatchSelf(this Harmony harmony)
        {
            harmony.UnpatchAll(harmony.Id);
        }
    }
}
