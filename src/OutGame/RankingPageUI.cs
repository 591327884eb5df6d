/*
 * Drives the ranking page. Init hands the content object to the PlayMaker FSM's "root_object"
 * variable and hides that object. Active starts the FSM open sequence and keeps the listener. It
 * also re-selects the default tab toggle. The tab page that becomes visible registers itself
 * through SelectRankingPageUI, and after that MoveFrame and Refresh are forwarded to it. Deactive
 * drops the tab page and listener before starting the close sequence, so forwarded calls do
 * nothing until a tab registers again.
 */
using UnityEngine;

using Utility;
using Common;
using Common.UI;

namespace OutGame
{
namespace UI
{
public class RankingPageUI : PageUI
{
	[UnityEngine.SerializeField]
	private PlayMakerFSM fsm_;
	[UnityEngine.SerializeField]
	private GameObject obj_;
	[UnityEngine.SerializeField]
	private UIToggle default_tab_;
	
	public override PageUIType Type{ get{ return PageUIType.Ranking; } }

	private Ranking_TabPageUI tab_page_ui_;

	private RankingPageEventListener listener_;
	public  RankingPageEventListener listener{ get{ return listener_; } }
	
	public override void Init()
	{
		HutongGames.PlayMaker.FsmGameObject root_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
		root_object.Value = obj_;
		
		obj_.SetActive(false);
	}

	public override void UnInit() {}

	public override void Active(Common.UI.PageEventListener listener)
	{
		fsm_.SendEvent( "OPEN_START_SEQ" );
		
		listener_ = listener as RankingPageEventListener;

		// When the default tab is already on, it is first set off, so the following Set(true,
		// true) switches it from off to on rather than repeating the same value.
		if( default_tab_.value )
		{
			default_tab_.Set( false, true );
		}

		default_tab_.Set( true, true );
	}

	public override void Deactive()
	{
		tab_page_ui_ = null;
		listener_ = null;

		fsm_.SendEvent( "CLOSE_START_SEQ" );
	}

	public override void MoveFrame()
	{
		if( null != tab_page_ui_ ){ tab_page_ui_.MoveFrame(); }
	}

	public override void Refresh()
	{
		if( null != tab_page_ui_ ){ tab_page_ui_.Refresh(); }
	}

	/// <summary>
	/// Called by the shown tab page. listener is null unless Active received a
	/// RankingPageEventListener, because the cast uses "as".
	/// </summary>
	public void SelectRankingPageUI(Ranking_TabPageUI tab_page_ui){
		tab_page_ui_ = tab_page_ui;

		listener.OnSelectRankingPageByRankingType( tab_page_ui_.rankingType );
	}
}

}
}
