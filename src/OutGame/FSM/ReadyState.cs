/*
 * Boots the out-game. StateEnter initialises the asset, table, account, network, ad and IAP
 * managers that are not yet initialised, sets the background music, clears a visible fade and
 * switches to the Lobby sub scene. When the switch is reported, it activates that scene, starts
 * the initialization coroutine and fades in. The coroutine equips the actor, asks for a user name
 * if there is none, initialises the remaining agents and moves to the state chosen by the page
 * navigator. As a network listener it shows progress, finishes login setup on success and returns
 * to the CI scene on serious errors.
 */
using UnityEngine;
using System.Collections;
using Net.Packets;
using System;
using Common.UI;
using Common;
using Utility;
using OutGame.UI;

namespace OutGame.FSM
{
	public class ReadyState : State<ReadyState>, NetworkAgentEventListener
	{
		[SerializeField] private string bgm_name_ = System.String.Empty;

		public override int Type
		{
			get
			{
				return (int)OutGameFSMType.Ready;
			}
		}
		
		public override void StateActive()
		{
		}
		
		public override void StateEnter()
		{
			// Each manager is initialised only while its isInited flag is false, so re-entering
			// this state does not initialise it again.
			if (false == GameAssetDataManager.instance.isInited)
			{
				GameAssetDataManager.instance.Init();
			}

			if (false == GameTableManager.instance.isInited)
			{
				GameTableManager.instance.Init();
			}

			if (false == AccountInfoManager.instance.isInited)
			{
				AccountInfoManager.instance.Init();
			}

			if (false == NetworkAgent.instance.isInited)
			{
				NetworkAgent.instance.Init();
			}
			
			if (false == AdvertisementManager.instance.isInited)
			{
				AdvertisementManager.instance.Init();
			}
			
			if (false == IAPAgent.instance.isInited)
			{
				IAPAgent.instance.Init();
			}

			PlayBGM();

			if (FadeInOutUI.Instance.isFadeIn)
			{
				FadeInOutUI.Instance.PlayFadeOut(0.0f, delegate() {});
			}

			// Assigned rather than added, so it replaces any earlier handler; it is set before
			// ChangeSubScene below is requested.
			SceneManager.instance.onChangedSubScene = delegate (string scene_name) {
				SceneManager.instance.ActiveSceneByName(scene_name);
				StartCoroutine(DoOutGameInitialize());
				FadeInOutUI.Instance.PlayFadeIn(0.5f, delegate() {});
			};
			
			SceneManager.instance.ChangeSubScene("Lobby");
		}
		
		public override void StateLeave()
		{
		}
		
		public override void StateMoveFrame()
		{
		}

		public bool IsStayState(NetworkAgent.StateType type)
		{
            return false;
		}
		
		public void OnChangedState(NetworkAgent.StateType type)
		{
			MessageBoxUI.instance.Show(type.ToString(), MessageBoxType.Progress);
		}
		
		public void OnSuccess()
		{
			MessageBoxUI.instance.End();

			if (false == IGAWorksManager.instance.isInited)
			{
				IGAWorksManager.instance.Init(AccountInfoManager.instance.userID);
				IGAWorksManager.instance.SetEnableRemotePush(GameOption.instance.enablePush);
			}
			
			// A second place that starts DoOutGameInitialize, besides the sub scene callback set
			// in StateEnter.
			StartCoroutine(DoOutGameInitialize());
		}
		
		public bool OnFailed(NetworkAgent.StateType type, Net.ServerErrorType error_type)
		{
			// None and the two warning types return false with no message; any other error shows a
			// box whose OK loads the CI main scene.
			if (Net.ServerErrorType.None != error_type && 
				Net.ServerErrorType.WarningExistSessionKey != error_type && Net.ServerErrorType.WarningLowVersion != error_type)
			{
				MessageBoxUI.instance.onOKOnce += delegate() {
					SceneManager.instance.ChangeMainScene("CI", false);
				};
				MessageBoxUI.instance.Show(StringTable.Format("KEY_SERVER_ERROR_NOT_CONNECTED", (Int32)error_type), MessageBoxType.Ok);
				return true;
			}
			return false;
		}
		
		private void MoveToNextStateFromNavigator()
		{
			switch (OutGamePageNavigator.instance.pageType)
			{
			case OutGamePageType.Lobby:
				OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
				break;
			case OutGamePageType.Inventory:
				OutGameFSM.instance.SetNextState(OutGameFSMType.Avatar);
				break;
			case OutGamePageType.Quest:
				OutGameFSM.instance.SetNextState(OutGameFSMType.Quest);
				break;
			case OutGamePageType.Shop:
				OutGameFSM.instance.SetNextState(OutGameFSMType.Shop);
				break;
			case OutGamePageType.Dungeon:
				// Enum.Parse throws if the navigator's sub type is not the name of a DungeonType
				// member.
				State<SelectPlayOptionState>.Instance.dungeonType = (DungeonType)Enum.Parse(typeof(DungeonType), OutGamePageNavigator.instance.subType);
				OutGameFSM.instance.SetNextState(OutGameFSMType.SelectPlayOption);
				break;
			default:
				OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
				break;
			}
			
			OutGamePageNavigator.instance.Clear();
		}
		
		private void PlayBGM()
		{
			if (String.IsNullOrEmpty(this.bgm_name_))
			{
				return;
			}
			AudioClip sound = GameAssetData<SoundAssetData>.instance.GetSoundByName(this.bgm_name_);
			if (null == sound)
			{
				return;
			}
			GameSound.instance.bgmSoundClip = sound;
		}
		
		private void OutgameActorEquip()
		{
			var selected_avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			if (null == selected_avatar_info)
			{
				return;
			}

			var equip_slot = selected_avatar_info.itemEquipSlot;
			if (null == equip_slot)
			{
				return;
			}
			
			// Walks every equipment type from Weapon up to, but not including, Max, in enum order.
			for (EquipmentItemType equip_parts_type = EquipmentItemType.Weapon; equip_parts_type < EquipmentItemType.Max; equip_parts_type += 1)
			{
				ActorObject.instance.EquipItem(equip_slot.GetEquipmentItemInfo(equip_parts_type));
			}
		}
		
		private IEnumerator DoOutGameInitialize()
		{
			OutgameActorEquip();

			if (System.String.IsNullOrEmpty(AccountInfoManager.instance.userName))
			{
				// The agent setup and transition below wait until the name has been entered and
				// saved.
				yield return this.StartCoroutine(DoInputName());
			}

			PushEventAgent.instance.Init();
			RankingUpdater.instance.Init();
			NoticeUIAgent.instance.Init();
			CurrencyConsumeAgent.instance.Init();

			MoveToNextStateFromNavigator();
		}

		private IEnumerator DoInputName()
		{
			PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI(PopupUIType.InputAvatarName, Params.empty);

			// Polls once per frame until userName becomes non-empty.
			while (String.IsNullOrEmpty(AccountInfoManager.instance.userName))
			{
				yield return null;
			}
			
			bool wait = true;
			WaitRequestUI.Instance.Show(true);
			NetworkAgent.instance.SendSaveUserDataReq(false, delegate(SaveUserDataAck ack) {
				WaitRequestUI.Instance.Show(false);
				// wait is cleared only when the ack reports no error; any other result keeps the
				// loop below polling.
				wait = !(ack.errorType == Net.ServerErrorType.None);
			});
			while (wait)
			{
				yield return null;
			}
		}
	}
}
