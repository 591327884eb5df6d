// Stand-in for NGUI: UIPanel, the clipping area that draws its child widgets (alpha, clip region, corners).
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth = 0;

    /// <summary>Clip rectangle: x, y center and z, w size, in the panel's local space.</summary>
    [SerializeField] private Vector4 mClipRange = new Vector4(0f, 0f, 1280f, 720f);
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mAlpha != val) { mAlpha = val; MarkAsChanged(); }
        }
    }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    /// <summary>Corners of the clip area in world space: bottom-left, top-left, top-right, bottom-right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            float cx = mClipOffset.x + mClipRange.x;
            float cy = mClipOffset.y + mClipRange.y;
            float hx = mClipRange.z * 0.5f;
            float hy = mClipRange.w * 0.5f;
            Vector3 scale = transform.lossyScale;
            Vector3 pos = transform.position;
            return new Vector3[]
            {
                pos + new Vector3((cx - hx) * scale.x, (cy - hy) * scale.y, 0f),
                pos + new Vector3((cx - hx) * scale.x, (cy + hy) * scale.y, 0f),
                pos + new Vector3((cx + hx) * scale.x, (cy + hy) * scale.y, 0f),
                pos + new Vector3((cx + hx) * scale.x, (cy - hy) * scale.y, 0f),
            };
        }
    }
}
