/*
 * Reads the position, rotation and Transform of the map spawn point chosen by actor type, group ID
 * and index, then finishes in the same frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("맵의 SpwanPoint를 찾는다.")]
	public class FindMapSpawnPoint : FsmStateAction
	{
		[Tooltip("스폰 포인트 ActorType")]
		[RequiredField]
		public InGame.ActorType actorType;
		
		[Tooltip("스폰 포인트 Group ID")]
		[RequiredField]
		public FsmInt groupID;
		
		[Tooltip("스폰 포인트 Index")]
		[RequiredField]
		public FsmInt index;

		[ActionSection("Result")]
		[Tooltip("Actor의 Position을 담는다.")]
		[UIHint(UIHint.Variable)]
		public FsmVector3 storePosition;
		
		[Tooltip("Actor의 Rotation을 담는다.")]
		[UIHint(UIHint.Variable)]
		public FsmQuaternion storeRotation;

        [Tooltip("ActorObject 변수")]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(Transform))]
        public FsmObject storeTransform;

		public override void Reset()
		{
			actorType = InGame.ActorType.Monster;
			groupID = null;
			index = null;
			storePosition = null;
			storeRotation = null;
		}

		public override void OnEnter()
		{
			DoFindMapSpawnPoint();
			Finish();
		}

		public void DoFindMapSpawnPoint() 
		{
			// The lookup goes through the shared MapSpawnManager. When it returns null no output
			// is touched, so the variables keep their earlier values.
			InGame.MapSpawnPoint spawn_point = InGame.MapSpawnManager.instance.GetSpawnPointByIndex(actorType, groupID.Value, index.Value);
			if(null != spawn_point)
			{
				// Each output is written only when it is bound to a variable, so any of the three
				// can be left as None.
				if(!storePosition.IsNone)
				{
					storePosition.Value = spawn_point.position;
				}
				if(!storeRotation.IsNone)
				{
					storeRotation.Value = spawn_point.rotation;
				}
                if (!storeTransform.IsNone)
                {
                    storeTransform.Value = spawn_point.transform;
                }
			}
		}
	}
}
