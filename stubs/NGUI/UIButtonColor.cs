// Stand-in for NGUI: UIButtonColor, the button part that tracks the Normal/Hover/Pressed/Disabled state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
    public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);
    public Color disabledColor = Color.grey;

    protected State mState = State.Normal;

    public State state { get { return mState; } set { SetState(value, false); } }

    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

    /// <summary>Enters the state and gives the target widget the state's color.</summary>
    public virtual void SetState(State state, bool instant)
    {
        // Here the color changes at once, instant is ignored, and Normal gives white; NGUI tweens
        // unless instant is set and restores the widget's default color.
        mState = state;
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        UIWidget widget = target.GetComponent<UIWidget>();
        if (widget == null) return;
        switch (state)
        {
            case State.Hover: widget.color = hover; break;
            case State.Pressed: widget.color = pressed; break;
            case State.Disabled: widget.color = disabledColor; break;
            default: widget.color = Color.white; break;
        }
    }
}
