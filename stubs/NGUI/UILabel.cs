// Stand-in for NGUI: UILabel, a widget that shows a text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            string t = value ?? "";
            if (mText != t) { mText = t; MarkAsChanged(); }
        }
    }
}
