/*
 * Marks the current target. SetTarget stores an actor and shows the boundary sprite only for a
 * non-null one, and MoveFrame places that sprite at the target's screen position every frame.
 * Subscribing to ActorManager's onUnlived in Init lets the mark drop a target that leaves play.
 * UnInit unsubscribes, so Init and UnInit must be called in pairs.
 */
using UnityEngine;
using Common;

namespace InGame.UI
{
	public class Game_RetargetingUI : UnityEngine.MonoBehaviour 
	{
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject		target_obj_ = null;
		[UnityEngine.SerializeField]
		private UISprite					boundary_sprite_ = null;

		//-----------------------------------------------------------
		private Actor						target_ = null;

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
			ShowTargetMark(false);
			ActorManager.instance.onUnlived += OnUnlivedActor;
		}

		public void UnInit()
		{
			ActorManager.instance.onUnlived -= OnUnlivedActor;
			target_ = null;
		}

		public void MoveFrame()
		{
			// A cleared or dead target moves the sprite to the local origin instead of hiding it.
			if (null != target_ && !target_.HasCondition(ActorConditionFlags.Die))
			{
				boundary_sprite_.transform.localPosition = InGameUI.instance.GamePositionToUILocalPosition(target_.centerPosition, UIAnchor.Side.Center);
			}
			else
			{
				boundary_sprite_.transform.localPosition = UnityEngine.Vector3.zero;
			}
		}

		public void Refresh()
		{
			UnInit();
			Init();
		}

		public void ShowTargetMark(bool show)
		{
			target_obj_.SetActive(show);
		}

		//-----------------------------------------------------------
		// Event
		//-----------------------------------------------------------
		public void SetTarget(Actor actor)
		{
			target_ = actor;
			ExtendMethod.SetActive(boundary_sprite_, null != actor);
		}

		public void OnUnlivedActor(Actor actor)
		{
			// The cast to object makes this a reference comparison, so any == overload on the
			// actor type is not used.
			if((object)target_ == actor)
			{
				target_ = null;
			}
		}
	}
}
