// Stand-in for NGUI: UIRoot, the top of a UI tree that holds the design resolution.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

    public Scaling scalingStyle = Scaling.Constrained;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth = false;
    public bool fitHeight = true;

    /// <summary>The height the UI is laid out for, after fitting the design size to the screen's aspect.</summary>
    public int activeHeight
    {
        get
        {
            if (scalingStyle == Scaling.Flexible || Screen.height <= 0) return Mathf.Max(2, Screen.height);
            float aspect = (float)Screen.width / Screen.height;
            float initial = (float)manualWidth / manualHeight;
            if (fitWidth && fitHeight)
            {
                return aspect < initial ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
            }
            if (fitWidth) return Mathf.RoundToInt(manualWidth / aspect);
            return manualHeight;
        }
    }
}
