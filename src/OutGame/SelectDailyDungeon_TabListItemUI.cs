/*
 * One daily type tab. Init and Refresh ask the owner whether the serialized daily type is selected
 * and show exactly one of the on and off objects. A click asks the owner to select this type; the
 * owner then refreshes every tab through the tab list, so the previous tab turns off.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame
{
namespace UI
{
public class SelectDailyDungeon_TabListItemUI : MonoObject
{
	[UnityEngine.SerializeField]
	private SelectPlayOption_SelectDailyDungeonUI owner_;
	[UnityEngine.SerializeField]
	private UITexture icon_texture_;
	[UnityEngine.SerializeField]
	private System.Collections.Generic.List<UILabel> name_label_list_;
	[UnityEngine.SerializeField]
	private GameObject on_obj_;
	[UnityEngine.SerializeField]
	private GameObject off_obj_;
	[UnityEngine.SerializeField]
	private DailyType daily_type_ = DailyType.Unknown;
	
	public DailyType dailyType { get{ return daily_type_; } }

	public void Init()
	{
		SelectObj( owner_.IsSelected( daily_type_ ) );
	}

	public void UnInit()
	{
	}
	
	public void Refresh()
	{
		SelectObj( owner_.IsSelected( daily_type_ ) );
	}
	
	public void MoveFrame()
	{
	}

	private void SelectObj(bool select)
	{
		on_obj_.SetActive( select );
		off_obj_.SetActive( !select );
	}

	public void OnSelectDailyClick()
	{
		owner_.SelectDailyType( daily_type_ );
	}
}

}
}
