/*
 * Shows a clear condition's description. It is grey when the condition is not cleared and uses the
 * label's own starting color when cleared. That starting color is captured on the first SetClear
 * and reused afterwards, so the grey never replaces it.
 */
using UnityEngine;
using Utility;

namespace OutGame
{
namespace UI
{

public class SelectEliteDungeon_StatusClearInfoTypeUI : MonoObject
{
	[UnityEngine.SerializeField]
	private UILabel description_label_;

	private bool is_set_default_color_;
	private Color default_color_ = Color.white;
	
	public void SetClear(bool clear)
	{
		InitDefaultColor();
		
		description_label_.color = !clear ? Color.grey : default_color_;
	}
	
	public void SetDescription(string description)
	{
		description_label_.text = description;
	}

	private void InitDefaultColor()
	{
		if( !is_set_default_color_ )
		{
			default_color_ = description_label_.color;

			is_set_default_color_ = true;
		}
	}

}

}
}
