using UnityEngine;

namespace Common.UI
{
/// <summary>
/// Attaching this script to any object will make it's content update when the active language changes.
/// You can use this for children objects as well.
/// </summary>

[RequireComponent(typeof(UIWidget))]
public class UIGameLocalize : MonoBehaviour
{
    /// <summary>
    /// Lets a broadcast message re-localize after the language changes.
    /// </summary>
    void OnGameLocalize () {Localize();}

    /// <summary>
    /// On first activation OnEnable runs before Start. started_ skips that call, so the first
    /// localize happens once, from Start.
    /// </summary>
    void OnEnable() { if (started_) Localize(); }
    void Start() { started_ = true; Localize(); }

	void Localize()
	{
		UIWidget widget = GetComponent<UIWidget>();
		UILabel lbl = widget as UILabel;
		UISprite sp = widget as UISprite;

		// If this is a label used by input, we should localize its default value instead
		if ( null != lbl )
        {
			// A label with an empty key keeps its text as it is.
			if (string.IsNullOrEmpty(key_) == false)
            {
                string val = StringTable.Get(key_);

				// An input's own label holds the placeholder, so the value goes to defaultText.
				// Otherwise typed text would be overwritten.
				UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);
                if ( null != input && lbl == input.label)
                {
                    input.defaultText = val;
                }
                else
                {
                    lbl.text = val;
                }
            }
        }
        else if ( null != sp )
        {
			// The sprite's current name is stored as its key. Later calls then look up that
			// original name instead of the name already translated.
			if (string.IsNullOrEmpty(key_) && null != sp)
				key_ = sp.spriteName;

			string key = StringTable.Get(key_);
			sp.spriteName = key;
			sp.MakePixelPerfect();
		}
	}

    [SerializeField]
    private string key_ = string.Empty;

    private bool started_ = false;
}
}
