// Stand-in for the game's beehive: only the members that the plug-in reads. Its hover is its name
// and one use line; the biome and the open space around it are plain state that the caller sets.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Beehive : MonoBehaviour
{
    public int m_maxHoney = 4;
    public float m_secPerUnit = 1200f;
    public bool m_rightBiome = true;
    public bool m_freeSpace = true;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return "Beehive\n[E] Extract honey";
    }

    private bool CheckBiome()
    {
        return m_rightBiome;
    }

    private bool HaveFreeSpace()
    {
        return m_freeSpace;
    }
}
