// Stand-in for the game's cooking station and oven: only the members that the plug-in reads. Each
// hover is its name and one use line; whether a fire burns under it is plain state that the caller
// sets.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CookingStation : MonoBehaviour
{
    public class ItemConversion
    {
        public ItemDrop m_from;
        public ItemDrop m_to;
        public float m_cookTime = 10f;
    }

    public Transform[] m_slots;
    public List<ItemConversion> m_conversion = new List<ItemConversion>();
    public bool m_requireFire = true;
    public bool m_useFuel;
    public bool m_useFueldWhileEmpty;
    public bool m_canOvercookItems = true;
    public bool m_fireLit = true;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string HoverText()
    {
        return "Cooking station\n[E] Cook";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string OnHoverFuelSwitch()
    {
        return "Cooking station\n[E] Add fuel";
    }

    private bool IsFireLit()
    {
        return m_fireLit;
    }
}
