// Stand-in for NGUI: UIWrapContent, a scroll list that reuses a few child items and asks the game to fill each one.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    /// <summary>go: the child item; wrapIndex: its slot among the children; realIndex: the list position it stands for.</summary>
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public bool cullContent = true;
    public int minIndex = 0;
    public int maxIndex = 0;
    public OnInitializeItem onInitializeItem;

    protected List<Transform> mChildren = new List<Transform>();
    protected UIScrollView mScroll;
    protected bool mHorizontal = false;
    protected bool mFirstTime = false;

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
    }

    protected bool CacheScrollView()
    {
        mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
        mHorizontal = mScroll != null && mScroll.movement == UIScrollView.Movement.Horizontal;
        return true;
    }

    private void CollectChildren()
    {
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            mChildren.Add(t);
        }
    }

    /// <summary>Orders the children by their position along the scroll direction, then re-lays and refills them.</summary>
    public void SortBasedOnScrollMovement()
    {
        CacheScrollView();
        CollectChildren();
        if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        ResetChildPositions();
    }

    /// <summary>Orders the children by name, then re-lays and refills them.</summary>
    public void SortAlphabetically()
    {
        CacheScrollView();
        CollectChildren();
        mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        ResetChildPositions();
    }

    private void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
        }
        mFirstTime = true;
        WrapContent();
        mFirstTime = false;
    }

    private bool InRange(int realIndex)
    {
        return minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex);
    }

    /// <summary>
    /// Moves the items that scrolled more than half the list away to the other end (within
    /// minIndex..maxIndex; equal bounds mean unbounded) and fills them again. Right after a sort,
    /// every item is filled.
    /// </summary>
    public virtual void WrapContent()
    {
        if (mChildren.Count == 0) return;
        float extents = itemSize * mChildren.Count * 0.5f;
        float span = extents * 2f;
        // The visible center, in this object's space: the panel's view starts at the first item and
        // spans the children; the scroll view moves its content against the panel.
        Vector3 scrollPos = mScroll != null ? mScroll.transform.localPosition : Vector3.zero;
        float first = (mChildren.Count - 1) * itemSize * 0.5f;
        float center = mHorizontal ? first - scrollPos.x : -first - scrollPos.y;

        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            Vector3 pos = t.localPosition;
            float p = mHorizontal ? pos.x : pos.y;
            float distance = p - center;
            float moved = p;

            if (distance < -extents) moved = p + span;
            else if (distance > extents) moved = p - span;

            if (moved != p)
            {
                int realIndex = Mathf.RoundToInt(moved / itemSize);
                if (InRange(realIndex))
                {
                    t.localPosition = mHorizontal ? new Vector3(moved, pos.y, pos.z) : new Vector3(pos.x, moved, pos.z);
                    UpdateItem(t, i);
                }
            }
            else if (mFirstTime)
            {
                UpdateItem(t, i);
            }
        }
    }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null) return;
        int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
        onInitializeItem(item.gameObject, index, realIndex);
    }
}
