/*
 * Entry point that binds the config, then applies each Harmony patch class in this assembly on its
 * own. A class that throws is logged and the remaining classes are still patched. OnDestroy
 * removes every patch made under this Harmony id.
 */
using System;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using Jotunn.Utils;

namespace ImprovedStations
{
    [BepInPlugin(ModInfo.Guid, ModInfo.Name, ModInfo.Version)]
    [BepInDependency(Jotunn.Main.ModGuid, BepInDependency.DependencyFlags.HardDependency)]
    [NetworkCompatibility(CompatibilityLevel.VersionCheckOnly, VersionStrictness.Minor)]
    public class ImprovedStationsPlugin : BaseUnityPlugin
    {
        internal static ManualLogSource Log;

        private Harmony _harmony;

        private void Awake()
        {
            // Set first, because the patch classes' Prepare methods log through it while patching
            // runs below.
            Log = Logger;
            ImprovedStationsConfig.Bind(Config);

            _harmony = new Harmony(ModInfo.Guid);
            foreach (var type in AccessTools.GetTypesFromAssembly(typeof(ImprovedStationsPlugin).Assembly))
            {
                try
                {
                    // Each type is processed separately so one failing class cannot stop the rest
                    // from being applied.
                    _harmony.CreateClassProcessor(type).Patch();
                }
                catch (Exception ex)
                {
                    Log.LogError($"Failed to apply patch {type.Name}: {ex}");
                }
            }
        }

        private void OnDestroy()
        {
            // Null-conditional, since Awake may not have reached creating the instance.
            _harmony?.UnpatchSelf();
        }
    }
}
