// Stand-in for NGUI: UIRect, the base of widgets and panels (alpha).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>Counts the changes marked since creation; NGUI would rebuild the geometry.</summary>
    public int changeCount { get; protected set; }

    public virtual void MarkAsChanged() { ++changeCount; }
}
