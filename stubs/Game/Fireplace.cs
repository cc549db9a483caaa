// Stand-in for the game's fireplace, torch and brazier: only the members that the plug-in reads.
// Its hover is its name and one use line; it burns while fuel is left in it.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Fireplace : MonoBehaviour
{
    public bool m_infiniteFuel;
    public float m_secPerFuel = 3f;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return "Campfire\n[E] Add wood";
    }

    public bool IsBurning()
    {
        return m_nview.GetZDO().GetFloat(ZDOVars.s_fuel) > 0f;
    }
}
