// Stands in for three of PlayMaker's own standard actions (HutongGames.PlayMaker.Actions), the ones the
// graphs of popups and fades are built from: ActivateGameObject, Wait and SendMessage.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>Activates or deactivates a GameObject; with resetOnExit, undoes it when the state exits.</summary>
	public class ActivateGameObject : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmBool activate;
		public bool resetOnExit;

		private GameObject activated_;

		public override void Reset()
		{
			gameObject = null;
			activate = true;
			resetOnExit = false;
		}

		public override void OnEnter()
		{
			activated_ = Fsm.GetOwnerDefaultTarget(gameObject);
			if (null != activated_)
			{
				activated_.SetActive(activate.Value);
			}
			Finish();
		}

		public override void OnExit()
		{
			if (resetOnExit && null != activated_)
			{
				activated_.SetActive(!activate.Value);
			}
			activated_ = null;
		}
	}

	/// <summary>Waits time seconds, then finishes and sends finishEvent.</summary>
	public class Wait : FsmStateAction
	{
		public FsmFloat time;
		public FsmEvent finishEvent;

		private float timer_;

		public override void Reset()
		{
			time = 1.0f;
			finishEvent = null;
		}

		public override void OnEnter()
		{
			timer_ = 0.0f;
			if (0.0f >= time.Value)
			{
				Done();
			}
		}

		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= time.Value)
			{
				Done();
			}
		}

		private void Done()
		{
			Finish();
			if (null != finishEvent)
			{
				Fsm.Event(finishEvent);
			}
		}
	}

	/// <summary>Calls the method functionName on every script of a GameObject (GameObject.SendMessage).</summary>
	public class SendMessage : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmString functionName;

		public override void Reset()
		{
			gameObject = null;
			functionName = string.Empty;
		}

		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (null != go && !string.IsNullOrEmpty(functionName.Value))
			{
				go.SendMessage(functionName.Value, SendMessageOptions.DontRequireReceiver);
			}
			Finish();
		}
	}
}
