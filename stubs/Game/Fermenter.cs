// Stand-in for the game's fermenter: only the members that the plug-in reads. Its hover is its name
// and one use line; roof and exposure are plain state that the caller sets.
using System.Runtime.CompilerServices;
using UnityEngine;

public class Fermenter : MonoBehaviour
{
    public float m_fermentationDuration = 2400f;
    public bool m_exposed;
    public bool m_hasRoof = true;
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetHoverText()
    {
        return "Fermenter\n[E] Add mead base";
    }
}
