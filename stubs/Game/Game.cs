// Stand-in for the game's network, world data and crafting panel, not the game itself: only the
// members that the plug-in calls, and setters that a host or a test uses to put a station into a
// state. There is no network: each ZNetView holds its own ZDO, and ZNet is one clock.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ZNet : MonoBehaviour
{
    public static ZNet instance;

    private double m_netTime;

    private void Awake()
    {
        instance = this;
    }

    public void SetTimeSeconds(double seconds)
    {
        m_netTime = seconds;
    }

    public double GetTimeSeconds()
    {
        return m_netTime;
    }

    /// <summary>The same clock as GetTimeSeconds, as ticks from year one.</summary>
    public DateTime GetTime()
    {
        return new DateTime((long)(m_netTime * TimeSpan.TicksPerSecond));
    }
}

public class ZNetView : MonoBehaviour
{
    private ZDO m_zdo;

    private void Awake()
    {
        m_zdo = new ZDO();
    }

    public bool IsValid()
    {
        return m_zdo != null;
    }

    public ZDO GetZDO()
    {
        return m_zdo;
    }
}

/// <summary>A station's saved values; each value type is kept apart, so one key can hold a string and a float.</summary>
public class ZDO
{
    private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
    private readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
    private readonly Dictionary<string, long> m_longs = new Dictionary<string, long>();
    private readonly Dictionary<string, string> m_strings = new Dictionary<string, string>();

    public float GetFloat(string name, float defaultValue = 0f)
    {
        return Get(m_floats, name, defaultValue);
    }

    public int GetInt(string name, int defaultValue = 0)
    {
        return Get(m_ints, name, defaultValue);
    }

    public long GetLong(string name, long defaultValue = 0L)
    {
        return Get(m_longs, name, defaultValue);
    }

    public string GetString(string name, string defaultValue = "")
    {
        return Get(m_strings, name, defaultValue);
    }

    public void Set(string name, float value)
    {
        m_floats[name] = value;
    }

    public void Set(string name, int value)
    {
        m_ints[name] = value;
    }

    public void Set(string name, long value)
    {
        m_longs[name] = value;
    }

    public void Set(string name, string value)
    {
        m_strings[name] = value;
    }

    private static T Get<T>(Dictionary<string, T> values, string name, T defaultValue)
    {
        T value;
        return values.TryGetValue(name, out value) ? value : defaultValue;
    }
}

public static class ZDOVars
{
    public static readonly string s_product = "product";
    public static readonly string s_lastTime = "lastTime";
    public static readonly string s_level = "level";
    public static readonly string s_fuel = "fuel";
    public static readonly string s_content = "content";
    public static readonly string s_startTime = "startTime";
    public static readonly string s_plantTime = "plantTime";
    public static readonly string s_bakeTimer = "bakeTimer";
    public static readonly string s_queued = "queued";
    public static readonly string s_triggered = "triggered";
}

/// <summary>A ward: inside its radius only a permitted player has access.</summary>
public class PrivateArea : MonoBehaviour
{
    private static readonly List<PrivateArea> s_allAreas = new List<PrivateArea>();

    public float m_radius = 32f;
    /// <summary>Whether the local player is on the ward's list; the game keeps that list per player.</summary>
    public bool m_permitted;

    private void Awake()
    {
        s_allAreas.Add(this);
    }

    private void OnDestroy()
    {
        s_allAreas.Remove(this);
    }

    /// <summary>The game may flash the ward that refuses; nothing is drawn here.</summary>
    public static bool CheckAccess(Vector3 point, float radius, bool flash, bool wardCheck)
    {
        foreach (var area in s_allAreas)
        {
            if (!area.m_permitted && Vector3.Distance(area.transform.position, point) <= area.m_radius + radius)
                return false;
        }
        return true;
    }
}

public class InventoryGui : MonoBehaviour
{
    /// <summary>Seconds the Shift+Craft bar of a bulk craft takes.</summary>
    public float m_multiCraftDuration = 6f;

    /// <summary>
    /// The game redraws the recipe panel and moves the craft bar here; nothing is drawn in the
    /// stand-in. Not inlined, so a patch on it runs as it does in the game.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateRecipe(float dt)
    {
    }
}

public class ItemDrop : MonoBehaviour
{
}
