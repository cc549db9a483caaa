// Stand-in for the game's smelter, kiln and charcoal kiln, and the windmill that powers some: only
// the members that the plug-in reads. Each hover is its name and one use line; roof, smoke and wind
// are plain state that the caller sets.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Smelter : MonoBehaviour
{
    public Windmill m_windmill;
    public float m_secPerProduct = 30f;
    public int m_maxOre = 10;
    public int m_maxFuel = 20;
    public int m_fuelPerProduct = 1;
    public bool m_requiresRoof;
    public bool m_haveRoof = true;
    public bool m_blockedSmoke;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    // The game shows these three through the switches on the station.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string OnHoverAddOre()
    {
        return "Smelter\n[E] Add ore";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string OnHoverAddFuel()
    {
        return "Smelter\n[E] Add fuel";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string OnHoverEmptyOre()
    {
        return "Smelter\n[E] Empty";
    }
}

public class Windmill : MonoBehaviour
{
    /// <summary>0 to 1; the game works it out from the wind and what covers the sails.</summary>
    public float m_power = 1f;

    public float GetPowerOutput()
    {
        return m_power;
    }
}
