// Stand-in for the game's sap collector and the root it draws from: only the members that the
// plug-in reads. Its hover is its name and one use line; the sap left in the root is plain state
// that the caller sets.
using System.Runtime.CompilerServices;
using UnityEngine;

public class SapCollector : MonoBehaviour
{
    public ResourceRoot m_root;
    public int m_maxLevel = 10;
    public float m_secPerUnit = 60f;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return "Sap extractor\n[E] Collect sap";
    }
}

public class ResourceRoot : MonoBehaviour
{
    public float m_level = 100f;

    public bool CanDrain(float amount)
    {
        return m_level >= amount;
    }
}
