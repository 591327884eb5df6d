// Stand-in for NGUI: UIButton, a clickable button with an enabled flag and an onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] private bool mIsEnabled = true;

    /// <summary>A disabled button shows the Disabled state and ignores clicks.</summary>
    public override bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            mIsEnabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>The message NGUI sends on a click: runs onClick while the button is enabled.</summary>
    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}
