/*
 * Drives the lobby screen of the out-game state machine. On entry it shows the actor, resets the
 * camera, shows the avatar/currency top bar and the lobby page, and subscribes to quest, shop,
 * serial-ad and attendance events. Each of those handlers refreshes one lobby menu item by name,
 * and StateLeave removes the same six handlers and drops the page. Page callbacks turn user
 * actions into transitions: to the shop with a preset category, to another state, or to the leave
 * state for a dungeon run. Escape offers to quit the app.
 */
using Common;
using Common.UI;
using OutGame.UI;
using Utility;

namespace OutGame.FSM
{
	public class LobbyState : State<LobbyState>, LobbyPageEventListener, CurrencyTopbarEventListener
	{
		/// <summary>
		/// Set in StateEnter and cleared in StateLeave; the event handlers below dereference it, so
		/// they depend on being unsubscribed before it is cleared.
		/// </summary>
		private LobbyPageUI page_ui_ = null;

		public override int Type
		{
			get
			{
				return (int)OutGameFSMType.Lobby;
			}
		}

        public override void StateActive()
        {
        }

		public override void StateEnter()
		{
			ActorObject.instance.Show(true);
			ActorObject.instance.ClearRoation(); // 회전한 상태에서 시작할 수 없으니..;
			CameraController.instance.ChangeSetting(CameraSettingType.Default);
			// Each += here has a matching -= in StateLeave; entering twice without leaving would
			// add a handler twice and refresh twice per event.
			AccountInfo<QuestInfoManager>.instance.onUnlockQuestGroup += OnUnlockQuestGroupReceive;
			AccountInfo<QuestInfoManager>.instance.onCompleteQuest += OnCompleteQuestReceive;
			AccountInfo<ShopInfoManager>.instance.onRestorePurchase += OnRestorePurchaseReceive;
			AccountInfo<ShopInfoManager>.instance.onExpiredWaitBuyTime += OnExpiredWaitTimeFromShopRecevie;
			AccountInfo<SerialADInfoManager>.instance.onExpiredWaitTime += OnExpiredWaitTimeFromSerialADRecevie;
			AccountInfo<AttendanceInfoManager>.instance.onAttendance += OnAttendanceReceive;
			TopBarUIManager.instance.ShowTopBarUI(TopBarFlags.AvatarInfo_Currency, this);
			this.page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<LobbyPageUI>(PageUIType.Lobby, this) as LobbyPageUI;
		}
		
		public override void StateLeave()
		{
			AccountInfo<QuestInfoManager>.instance.onUnlockQuestGroup -= OnUnlockQuestGroupReceive;
			AccountInfo<QuestInfoManager>.instance.onCompleteQuest -= OnCompleteQuestReceive;
			AccountInfo<ShopInfoManager>.instance.onRestorePurchase -= OnRestorePurchaseReceive;
			AccountInfo<ShopInfoManager>.instance.onExpiredWaitBuyTime -= OnExpiredWaitTimeFromShopRecevie;
			AccountInfo<SerialADInfoManager>.instance.onExpiredWaitTime -= OnExpiredWaitTimeFromSerialADRecevie;
			AccountInfo<AttendanceInfoManager>.instance.onAttendance -= OnAttendanceReceive;
			this.page_ui_ = null;
		}
		
		public override void StateMoveFrame()
		{
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
			{
				// Checking IsShow stops repeated Escape presses from stacking more quit handlers
				// onto onOKOnce while the box is already open.
				if (false == MessageBoxUI.instance.IsShow)
				{
					PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUIAll();
					MessageBoxUI.instance.onOKOnce += () => {
                        UnityEngine.Application.Quit();
					};
					MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_1"), MessageBoxType.Ok_Cancel);
				}
			}
		}
		
		public void OnChargeCurrency(CurrencyType type)
		{
			this.MoveToShop(type);
		}

		public void OnChangeStateByFSMType(OutGameFSMType type)
		{
			OutGameFSM.instance.SetNextState(type);
		}
		
		public void OnPlayGame(int dungeon_id, int stage_id)
        {
			// Both selections must succeed: an unknown dungeon type or dungeon ID ends the call
			// with no transition and no message.
			if (false == AccountInfo<DungeonInfoManager>.instance.SelectDungeonType(DungeonType.Normal))
			{
				return;
			}
			
			if (AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.SelectDungeonByID(dungeon_id))
			{
				var dungeon_info = AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
				dungeon_info.SelectStageByID(stage_id);
				// The target scene is written into the leave state before the transition is
				// requested, so it is already set when that state takes over.
				State<LeaveState>.Instance.sceneType = SceneType.InGame;
				OutGameFSM.instance.SetNextState(OutGameFSMType.Leave);
			}
		}
		
		public void OnGainRewardFromSelectedSerialAD()
		{
			// Flow: the user confirms, a wait overlay covers the ad, and on success the current
			// serial ad's rewards are shown and the next ad is selected; on failure a message box
			// replaces the overlay. An empty reward list only closes the overlay, with no advance
			// or refresh.
			MessageBoxUI.instance.onOKOnce += delegate() {
				WaitRequestUI.Instance.Show(true);
				AdvertisementManager.instance.onSuccessOnce += delegate() {
					WaitRequestUI.Instance.Show(false);

					var reward_info_list = AccountInfo<SerialADInfoManager>.instance.GetSerialADRewardListByID(AccountInfo<SerialADInfoManager>.instance.selectedInfo.serialADID);
					if (0 < reward_info_list.Count)
					{
						AccountInfo<SerialADInfoManager>.instance.SelectNextSerialAD();
						page_ui_.RefreshByMenuItemName("SerialAD");
						PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI(PopupUIType.RewardGainResult, new Params(new ParamsData("reward_info_list", reward_info_list)));
					}
				};
				AdvertisementManager.instance.onFailOnce += delegate() {
					WaitRequestUI.Instance.Show(false);
					MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_9"), MessageBoxType.Ok);
				};
				AdvertisementManager.instance.Show(ADType.All);
			};
			MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_8"), MessageBoxType.Ok_Cancel);
			// Runs as soon as the confirmation box is shown, before the user answers or the ad
			// finishes.
			AccountInfoManager.instance.SaveToLocal();
		}

		private void OnCompleteQuestReceive(QuestInfoGroup group, QuestInfo info)
		{
			page_ui_.RefreshByMenuItemName("Quest");
		}

		private void OnUnlockQuestGroupReceive(QuestInfoGroup group)
		{
			page_ui_.RefreshByMenuItemName("Quest");
		}

		private void OnRestorePurchaseReceive(ShopInfoGroup group, ShopInfo info)
		{
			page_ui_.RefreshByMenuItemName("Shop");
		}
		
		private void OnExpiredWaitTimeFromShopRecevie(ShopInfoGroup group, ShopInfo info)
		{
			page_ui_.RefreshByMenuItemName("Shop");
		}

		private void OnExpiredWaitTimeFromSerialADRecevie(SerialADInfo info)
		{
			page_ui_.RefreshByMenuItemName("SerialAD");
		}

		private void OnAttendanceReceive()
		{
			page_ui_.RefreshByMenuItemName("Attendance");
		}

		private void MoveToShop(CurrencyType currency_type)
		{
			State<ShopState>.Instance.shopCategory = ShopCategory.Box;
			// The sub category is the enum member's name as a string, so the shop state receives
			// text rather than the CurrencyType value.
			State<ShopState>.Instance.subCategory = currency_type.ToString();	
			OutGameFSM.instance.SetNextState(OutGameFSMType.Shop);
		}
	}
}
