// Plays the host's part: the loader adds the plug-in to a GameObject, then the game asks one
// station of each kind for its hover text, runs one bulk craft, and the plug-in is unloaded.
using System;
using System.Reflection;
using ImprovedStations;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the plug-in once, the way the game would. A loader GameObject gets the plug-in component,
/// whose Awake runs inside AddComponent, and a ZNet clock is set to 10000 seconds. Next, one
/// station of each kind is built, its saved values are put into its ZDO, and its hover text is
/// printed. A bulk craft then updates the crafting panel. Last, destroying the loader runs the
/// plug-in's OnDestroy, and the fermenter's hover is printed again for comparison.
/// </summary>
internal static class Program
{
    private static void Main()
    {
        // AddComponent runs the plug-in's Awake before it returns, so what it sets up is in place
        // before any hover below is asked for.
        var loader = new GameObject("BepInEx_Manager");
        loader.AddComponent<ImprovedStationsPlugin>();
        var net = new GameObject("ZNet").AddComponent<ZNet>();
        net.SetTimeSeconds(10000);
        // Start and plant times are stored as ticks of this clock, so each station's elapsed time
        // is measured against it.
        var now = net.GetTime().Ticks;

        var fermenter = Station<Fermenter>(out var zdo);
        zdo.Set(ZDOVars.s_content, 1);
        zdo.Set(ZDOVars.s_startTime, now - TimeSpan.FromMinutes(10).Ticks);
        Print(fermenter.GetHoverText());

        var smelter = Station<Smelter>(out zdo);
        smelter.m_windmill = new GameObject("windmill").AddComponent<Windmill>();
        smelter.m_windmill.m_power = 0.5f;
        zdo.Set(ZDOVars.s_queued, 3);
        zdo.Set(ZDOVars.s_bakeTimer, 10f);
        zdo.Set(ZDOVars.s_fuel, 2f);
        Print(Hover(smelter, "OnHoverAddOre"));

        var cooking = Station<CookingStation>(out zdo);
        var meat = new GameObject("RawMeat").AddComponent<ItemDrop>();
        cooking.m_conversion.Add(new CookingStation.ItemConversion { m_from = meat, m_cookTime = 25f });
        cooking.m_slots = new[] { new Transform(), new Transform() };
        // The slot's item name and its float share one key; the ZDO keeps each value type apart,
        // so the float Set does not replace the string.
        zdo.Set("slot0", "RawMeat");
        zdo.Set("slot0", 5f);
        zdo.Set("slot1", "RawMeat");
        Print(cooking.HoverText());

        var hive = Station<Beehive>(out zdo);
        zdo.Set(ZDOVars.s_level, 1);
        zdo.Set(ZDOVars.s_product, 200f);
        Print(hive.GetHoverText());

        var sap = Station<SapCollector>(out zdo);
        sap.m_root = new GameObject("root").AddComponent<ResourceRoot>();
        zdo.Set(ZDOVars.s_product, 15f);
        Print(sap.GetHoverText());

        var plant = Station<Plant>(out zdo);
        zdo.Set(ZDOVars.s_plantTime, now - TimeSpan.FromMinutes(20).Ticks);
        Print(plant.GetHoverText());

        var fire = Station<Fireplace>(out zdo);
        zdo.Set(ZDOVars.s_fuel, 5f);
        Print(fire.GetHoverText());

        var shield = Station<ShieldGenerator>(out zdo);
        zdo.Set(ZDOVars.s_startTime, now - TimeSpan.FromMinutes(5).Ticks);
        Print(shield.GetHoverText());

        var trap = Station<Trap>(out zdo);
        trap.m_armed = false;
        zdo.Set(ZDOVars.s_triggered, 9990f);
        Print(trap.GetHoverText());

        var gui = new GameObject("InventoryGui").AddComponent<InventoryGui>();
        gui.UpdateRecipe(0.02f);
        Console.WriteLine("Bulk craft duration: " + gui.m_multiCraftDuration + " s\n");

        // Destroy runs OnDestroy at once, so the next hover already shows the station without the
        // plug-in.
        Object.Destroy(loader);
        Console.WriteLine("After the plug-in is unloaded:");
        Print(fermenter.GetHoverText());
    }

    /// <summary>A station as the game builds it: its network view first, then the station.</summary>
    private static T Station<T>(out ZDO zdo) where T : MonoBehaviour, new()
    {
        var gameObject = new GameObject(typeof(T).Name);
        // The network view goes on first because each station's Awake looks it up with
        // GetComponent; added after, the station would hold no view.
        zdo = gameObject.AddComponent<ZNetView>().GetZDO();
        return gameObject.AddComponent<T>();
    }

    /// <summary>The smelter's hovers are private; the game reaches them through its switches.</summary>
    private static string Hover(object station, string method)
    {
        return (string)station.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(station, null);
    }

    private static void Print(string hover)
    {
        Console.WriteLine(hover + "\n");
    }
}
