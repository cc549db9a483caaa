// Stand-in for the game's planted crop: only the members that the plug-in reads. Its hover is its
// name and one use line; its health and grow time are plain state that the caller sets.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Plant : MonoBehaviour
{
    public enum Status
    {
        Healthy,
        Unhealthy,
    }

    public Status m_status;
    public float m_growTime = 3000f;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return "Carrot seeds\n[E] Pick";
    }

    private float GetGrowTime()
    {
        return m_growTime;
    }
}
