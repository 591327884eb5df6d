/*
 * One tab of the ranking page, tied to a serialized ranking type. Showing the tab fills it and
 * then registers it with the owning page, which reports the type to the listener; Refresh refills
 * it. Filling fetches the ranking group and the player's own ranking info. When the group is
 * missing or empty, it hides the scroll view. Otherwise it points the wrap content at
 * OnInitializeItem and resets the scroll, so the visible slots are filled from the group.
 */
using UnityEngine;
using System.Collections.Generic;

using Utility;
using Common;
using Common.UI;

namespace OutGame
{
namespace UI
{
public class Ranking_TabPageUI : UITabPage
{	
	[UnityEngine.SerializeField]
	private RankingPageUI owner_;
	[UnityEngine.SerializeField]
	private UIScrollView scroll_view_;
	[UnityEngine.SerializeField]
	private UIWrapContent wrap_content_;
	[UnityEngine.SerializeField]
	private Ranking_MyRankingUI my_ranking_ui_;
	[UnityEngine.SerializeField]
	private List<Ranking_ListItemUI> item_ui_list_;
	[UnityEngine.SerializeField]
	private bool auto_setting_;
	[UnityEngine.SerializeField]
	private RankingType ranking_type_ = RankingType.Unknown;

	public  RankingType rankingType { get{ return ranking_type_; } }

	private RankingGroup ranking_group_;

	private int max_scroll_count_;

	public override void ShowPage()
	{
		FillUI();
		
		owner_.SelectRankingPageUI( this );
	}

	public override void HidePage()
	{
		ranking_group_ = null;
	}

	public void Refresh()
	{
		FillUI();
	}

	public void MoveFrame()
	{

	}

	private void FillUI()
	{
		ranking_group_ = RankingManager.instance.GetRankingGroupByType( ranking_type_ );

		my_ranking_ui_.SetInfo( Common.AccountInfo<RankingInfoManager>.instance.GetRankingInfoByType( ranking_type_ ) );

		if( null == ranking_group_ || 0 >= ranking_group_.GetCountOfRanking() )
		{
			scroll_view_.gameObject.SetActive( false );

			return;
		}

		scroll_view_.gameObject.SetActive( true );

		// With 5 entries, max_scroll_count_ is 4 and minIndex is -4, because the wrap content
		// counts real indices down from 0. With 1 entry the max is 0, but minIndex is still -1.
		max_scroll_count_     = Mathf.Max( 0, ranking_group_.GetCountOfRanking() - 1 );
		wrap_content_.minIndex = Mathf.Min( -1, -max_scroll_count_ );
		wrap_content_.onInitializeItem = OnInitializeItem;

		ResetPosition();
	}

	/// <summary>
	/// wrap_index : 어떤 위치에서 그려진 ui인지
	/// real_index : 실제 배열(list)에서 어떤 순서의 정보인지
	/// </summary>
	private void OnInitializeItem(GameObject go, int wrap_index, int real_index)
	{
		// Real indices run 0, -1, -2, ..., so negating them gives list positions 0, 1, 2, and so
		// on.
		int index = -real_index;

		// wrap_index selects the item UI in item_ui_list_. Slots whose wrap_index exceeds
		// max_scroll_count_ are released and hidden, so with fewer entries than slots, the extra
		// slots stay hidden.
		if( wrap_index <= max_scroll_count_ )
		{
			item_ui_list_[wrap_index].SetActive(true);
			item_ui_list_[wrap_index].Init( ranking_group_.GetRankingByIndex( index ) );
		}
		else
		{
			item_ui_list_[wrap_index].UnInit();
			item_ui_list_[wrap_index].SetActive(false);
		}
	}

	private void ResetPosition()
	{
		// Spring is disabled so the move is not animated. The view then moves by the negative of
		// its own local position, back to the origin, before the wrap content re-sorts and wraps
		// its children.
		scroll_view_.DisableSpring();
		scroll_view_.MoveRelative( -scroll_view_.transform.localPosition );

		wrap_content_.SortAlphabetically();
		wrap_content_.WrapContent();
	}
}

}
}
