/*
 * Drives the in-game HUD page. It holds fifteen sub-widgets wired in the scene and passes each
 * page lifecycle call to all of them in one fixed order. Active shows the root object, keeps the
 * listener and initialises every widget. Deactive uninitialises them in the same order and then
 * hides the root. MoveFrame and Refresh are forwarded unchanged, and the pause and touch handlers
 * send player input to the stored listener.
 */
using UnityEngine;
using Common.UI;
using InGame.UI;

namespace InGame.UI
{
	public class GamePageUI : InGame.UI.PageUI
	{
		[SerializeField]
		private GameObject root_object_;
		[SerializeField]
		private InGame.UI.Game_PlayerActorInfoUI player_actor_info_ui_;
		[SerializeField]
		private InGame.UI.Game_TargetActorInfoUI target_actor_info_ui_;
		[SerializeField]
		private InGame.UI.Game_DamageSeqUI damage_seq_ui_;
		[SerializeField]
		private InGame.UI.Game_RetargetingUI retargeting_ui_;
		[SerializeField]
		private InGame.UI.Game_TargetedUI targeted_ui_;
		[SerializeField]
		private InGame.UI.Game_ExpBarUI exp_bar_ui_;
		[SerializeField]
		private InGame.UI.Game_SkillListUI skill_slot_list_ui_;
		[SerializeField]
		private InGame.UI.Game_ItemInventoryCountInfoUI inventory_count_info_ui_;
		[SerializeField]
		private InGame.UI.Game_DamageScreenUI damage_screen_ui_;
		[SerializeField]
		private InGame.UI.Game_CameraControlUI camera_control_ui_;
		[SerializeField]
		private InGame.UI.Game_ComboNoticeUI combo_notice_ui_;
		[SerializeField]
		private Game_StageNoticeUI stage_notice_ui_;
		[SerializeField]
		private InGame.UI.Game_PotionSlotUI potion_slot_ui_;
		[SerializeField]
		private InGame.UI.Game_PotionSeqUI potion_seq_ui_;
		[SerializeField]
		private Game_ActorTargetingUI actor_targeting_ui_;

		/// <summary>
		/// Set only in Active. It stays null before the first activation, or when the passed
		/// listener is not a GamePageEventListener, because of the 'as' cast.
		/// </summary>
		private GamePageEventListener listener_;
		public GamePageEventListener listener { get { return listener_; } }

		public override PageUIType Type
		{
			get
			{
				return PageUIType.Game;
			}
		}
		
		/// <summary>
		/// Hides the HUD root so the page stays invisible until Active is called.
		/// </summary>
		public override void Init()
		{
			root_object_.SetActive(false);
		}
		public override void UnInit()
		{
		}

		public override void Active(PageEventListener listener)
		{
			root_object_.SetActive(true);
			// The 'as' cast gives null instead of throwing when another listener type is passed.
			listener_ = listener as GamePageEventListener;
			player_actor_info_ui_.Init();
			target_actor_info_ui_.Init();
			damage_seq_ui_.Init();
			retargeting_ui_.Init();
			targeted_ui_.Init();
			exp_bar_ui_.Init();
			skill_slot_list_ui_.Init();
			inventory_count_info_ui_.Init();
			damage_screen_ui_.Init();
			camera_control_ui_.Init();
			combo_notice_ui_.Init();
			stage_notice_ui_.Init();
			potion_slot_ui_.Init();
			potion_seq_ui_.Init();
			actor_targeting_ui_.Init();
		}
		/// <summary>
		/// Widgets are uninitialised while the root is still active, and the root is hidden last.
		/// </summary>
		public override void Deactive()
		{
			player_actor_info_ui_.UnInit();
			target_actor_info_ui_.UnInit();
			damage_seq_ui_.UnInit();
			retargeting_ui_.UnInit();
			targeted_ui_.UnInit();
			exp_bar_ui_.UnInit();
			skill_slot_list_ui_.UnInit();
			inventory_count_info_ui_.UnInit();
			damage_screen_ui_.UnInit();
			camera_control_ui_.UnInit();
			combo_notice_ui_.UnInit();
			stage_notice_ui_.UnInit();
			potion_slot_ui_.UnInit();
			potion_seq_ui_.UnInit();
			actor_targeting_ui_.UnInit();
			root_object_.SetActive(false);
		}
		/// <summary>
		/// Forwards the frame tick to every widget, in the same order Active initialises them.
		/// </summary>
		public override void MoveFrame()
		{
			player_actor_info_ui_.MoveFrame();
			target_actor_info_ui_.MoveFrame();
			damage_seq_ui_.MoveFrame();
			retargeting_ui_.MoveFrame();
			targeted_ui_.MoveFrame();
			exp_bar_ui_.MoveFrame();
			skill_slot_list_ui_.MoveFrame();
			inventory_count_info_ui_.MoveFrame();
			damage_screen_ui_.MoveFrame();
			camera_control_ui_.MoveFrame();
			combo_notice_ui_.MoveFrame();
			stage_notice_ui_.MoveFrame();
			potion_slot_ui_.MoveFrame();
			potion_seq_ui_.MoveFrame();
			actor_targeting_ui_.MoveFrame();
		}
		/// <summary>
		/// Several widgets implement Refresh as UnInit followed by Init. This re-reads skill slots,
		/// the focus actor and event subscriptions instead of only redrawing.
		/// </summary>
		public override void Refresh()
		{
			player_actor_info_ui_.Refresh();
			target_actor_info_ui_.Refresh();
			damage_seq_ui_.Refresh();
			retargeting_ui_.Refresh();
			targeted_ui_.Refresh();
			exp_bar_ui_.Refresh();
			skill_slot_list_ui_.Refresh();
			inventory_count_info_ui_.Refresh();
			damage_screen_ui_.Refresh();
			camera_control_ui_.Refresh();
			combo_notice_ui_.Refresh();
			stage_notice_ui_.Refresh();
			potion_slot_ui_.Refresh();
			potion_seq_ui_.Refresh();
			actor_targeting_ui_.Refresh();
		}
		
		
		// -------- UIイベント -------- //
		
		// ポーズボタン
		public void OnPauseClick()
		{
			// Needs Active to have stored a GamePageEventListener first.
			listener_.OnPause();
		}



		// --------- 本ゲーム向けUI -------- //
		
		// -------- スキルスロットUIの状態操作 -------- //
		public void ShowSkillSlotUI(bool show)
		{
			skill_slot_list_ui_.SetActive(show);
		}
		
		// -------- ポーションスロットUIの状態操作 -------- //
		public void ShowPotionSlotUI(bool show)
		{
			potion_slot_ui_.SetActive(show);
		}
		
		// ターゲットマークの状態操作
		public void ShowTargetMark(bool show)
		{
			retargeting_ui_.ShowTargetMark(show);
		}

		// ターゲットの設定
		public void SetTarget(InGame.Actor target)
		{
			// Both target calls reach only the retargeting widget. Game_TargetedUI and
			// Game_TargetActorInfoUI follow ActorManager's onTargeting event instead.
			retargeting_ui_.SetTarget(target);
		}
		
		// ターゲッティングタッチイベント
		public void TouchEvent(TouchEventType type, bool touched)
		{
			// Only a targeting touch toggles the targeting guide, showing it while pressed and
			// hiding it on release. Every touch type, targeting included, still goes on to the
			// listener below.
			if(type == TouchEventType.Targeting)
			{
				actor_targeting_ui_.ShowGuideUI(touched);
			}
			
			listener.OnTouchEvent(type, touched);
		}
	}
}
