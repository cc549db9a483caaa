// Stand-in for the game's shield generator: only the members that the plug-in reads. Each hover is
// its name and one use line.
using System.Runtime.CompilerServices;
using UnityEngine;

public class ShieldGenerator : MonoBehaviour
{
    public bool m_enableAttack = true;
    public float m_attackChargeTime = 900f;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return "Shield generator\n[E] Toggle attack";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string OnHoverAddFuel()
    {
        return "Shield generator\n[E] Add fuel";
    }
}
