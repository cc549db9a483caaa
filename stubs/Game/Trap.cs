// Stand-in for the game's trap: only the members that the plug-in reads. Its hover is its name and
// one use line; whether it is armed is plain state that the caller sets, and it cools down for its
// re-arm time after it is triggered.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Trap : MonoBehaviour
{
    public float m_rearmCooldown = 60f;
    public bool m_armed = true;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return "Trap\n[E] Arm";
    }

    public bool IsArmed()
    {
        return m_armed;
    }

    public bool IsCoolingDown()
    {
        var triggered = m_nview.GetZDO().GetFloat(ZDOVars.s_triggered);
        return triggered > 0f && ZNet.instance.GetTimeSeconds() - triggered < m_rearmCooldown;
    }
}
