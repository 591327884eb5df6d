// Stand-in for NGUI: UIWidget, a drawable rectangle with color, alpha, depth and size.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { if (!mColor.Equals(value)) { mColor = value; MarkAsChanged(); } }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } }
    }

    public int depth
    {
        get { return mDepth; }
        set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } }
    }

    /// <summary>NGUI keeps widgets at least 2 pixels wide and high.</summary>
    public int width
    {
        get { return mWidth; }
        set { int w = Mathf.Max(2, value); if (mWidth != w) { mWidth = w; MarkAsChanged(); } }
    }

    public int height
    {
        get { return mHeight; }
        set { int h = Mathf.Max(2, value); if (mHeight != h) { mHeight = h; MarkAsChanged(); } }
    }

    /// <summary>Snaps the local position to whole pixels; widgets with content also take its size.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        MarkAsChanged();
    }
}
