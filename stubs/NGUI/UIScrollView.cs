// Stand-in for NGUI: UIScrollView, which scrolls its content by moving itself against its panel's clip offset.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;

    private UIPanel mPanel;
    private bool mSpringActive = false;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool isSpringActive { get { return mSpringActive; } }

    /// <summary>Moves the content by the offset; the panel's clip area moves the other way, so what it shows follows.</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            p.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
        }
    }

    public void MoveAbsolute(Vector3 absolute)
    {
        MoveRelative(absolute - transform.localPosition);
    }

    /// <summary>Stops the spring that would pull the content back within bounds.</summary>
    public void DisableSpring() { mSpringActive = false; }

    /// <summary>Moves the content back to where it started (no offset against the panel).</summary>
    public void ResetPosition()
    {
        DisableSpring();
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            MoveRelative(new Vector3(co.x, co.y, 0f));
        }
    }

    /// <summary>The content has no measured bounds here: nothing is out of bounds, so nothing moves.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        return false;
    }
}
