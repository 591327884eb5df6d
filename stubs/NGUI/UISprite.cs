// Stand-in for NGUI: UISprite, a widget that draws one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            string n = value ?? "";
            if (mSpriteName != n) { mSpriteName = n; MarkAsChanged(); }
        }
    }
}
