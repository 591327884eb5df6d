// Stand-in for NGUI: UITable, which lays its children out in rows and columns sized by their widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    /// <summary>
    /// Places the children left to right and wraps every `columns` (0: one row); each cell is as
    /// wide and high as the child's widget plus padding.
    /// </summary>
    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        float x = 0f;
        float y = 0f;
        float rowHeight = 0f;
        int col = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            UIWidget w = t.GetComponent<UIWidget>();
            float cw = (w != null ? w.width : 0) + padding.x * 2f;
            float ch = (w != null ? w.height : 0) + padding.y * 2f;
            t.localPosition = new Vector3(x + padding.x, direction == Direction.Down ? -(y + padding.y) : y + padding.y, t.localPosition.z);
            x += cw;
            rowHeight = Mathf.Max(rowHeight, ch);
            if (columns > 0 && ++col >= columns)
            {
                col = 0;
                x = 0f;
                y += rowHeight;
                rowHeight = 0f;
            }
        }
    }

    void Start() { Reposition(); }
}
