/*
 * Exit state that either returns to the lobby or leaves the out-game scene. StateActive resets
 * sceneType to Unknown, and with Unknown, entering this state simply goes back to the lobby. When
 * a scene type is set, entering shuts down the out-game agents, including CurrencyConsumeAgent,
 * before changing scene.
 */
using UnityEngine;
using Net.Packets;
using Utility;

namespace OutGame.FSM
{
	public class LeaveState : State<LeaveState>
	{
		public override int Type { get {return (int)OutGameFSMType.Leave; } }				
		private SceneType scene_type_ = SceneType.Unknown;

		public SceneType sceneType
		{
			set { scene_type_ = value; }
			get { return scene_type_; }
		}

		public bool isExit	
		{ 
			get
			{
				return SceneType.Unknown != scene_type_;
			}
		}

		public override void StateActive()
		{
			scene_type_ = SceneType.Unknown;
		}

		public override void StateEnter()
		{
			if(isExit)
			{
				PushEventAgent.instance.UnInit();
				RankingUpdater.instance.UnInit();
				NoticeUIAgent.instance.UnInit();
				CurrencyConsumeAgent.instance.UnInit();				

				// 이 로직은 사실 필요없는 것 같긴 한데, 혹시 몰라 그냥 둠.
				Common.GameSound.instance.bgmSoundClip = null;
			}

			MoveSceneBySceneType();
		}

		public override void StateLeave()
		{
		}

		public override void StateMoveFrame ()
		{

		}

		private void MoveSceneBySceneType()
		{
			switch(scene_type_)
			{
			case SceneType.Unknown:
				OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
				break;

			case SceneType.CI:
                // For CI, user data is sent to the server with an empty callback, and the CI scene
                // load starts without waiting for a reply. InGame loads directly with no save
                // request.
                Utility.MonoSingleton<Common.NetworkAgent>.instance.SendSaveUserDataReq(true, (SaveUserDataAck ack) => { });
				Utility.MonoSingleton<Utility.SceneManager>.instance.ChangeMainScene("CI", false);
				break;

			case SceneType.InGame:
				Utility.MonoSingleton<Utility.SceneManager>.instance.ChangeMainScene("InGame", true);
				break;
			}
		}
	}
}
