using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("stage의 end spawn point group id를 얻는다.")]
	public class GetStageEndSpawnPointGroupID : FsmStateAction
	{
		[ActionSection("Result")]
		[Tooltip("종료 Spawn point group id를 얻는다")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmInt storeSpawnPointGroupID;


		public override void Reset()
		{
			storeSpawnPointGroupID = null;
		}

		public override void OnEnter()
		{
			DoGetStageEndSpawnPointGroupID();
			Finish();
		}

		public void DoGetStageEndSpawnPointGroupID()
		{
            // When there is no selected dungeon or stage, the variable is left unchanged.
            Common.DungeonInfo current_dinfo  = Common.AccountInfo<Common.DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
            if (null == current_dinfo)
            {
                return;
            }
            Common.StageInfo current_stage = current_dinfo.selectedStageInfo;
            if (null == current_stage)
            {
                return;
            }
			
            storeSpawnPointGroupID.Value = current_stage.endPlayerSpawnGroupID;
		}
	}
}
