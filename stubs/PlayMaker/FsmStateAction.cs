// Stands in for PlayMaker (HutongGames.PlayMaker): the base of every action a state runs.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		/// <summary>The FSM running this action.</summary>
		public Fsm Fsm { get; internal set; }

		/// <summary>The GameObject of the FSM running this action.</summary>
		public GameObject Owner { get { return null == Fsm ? null : Fsm.GameObject; } }

		public bool Enabled { get; set; } = true;

		/// <summary>Set by Finish(); cleared each time the state is entered.</summary>
		public bool Finished { get; internal set; }

		/// <summary>Sets the fields to their defaults; called once when the action is made.</summary>
		public virtual void Reset() { }

		public virtual void OnEnter() { }

		/// <summary>Called every frame while the state is active, until Finish().</summary>
		public virtual void OnUpdate() { }

		public virtual void OnExit() { }

		/// <summary>Sees every event sent to the FSM while this unfinished action's state is
		/// active; true means the action used it and the state takes no transition for it.</summary>
		public virtual bool Event(FsmEvent fsmEvent) { return false; }

		public void Finish() { Finished = true; }

		public void LogError(string text)
		{
			Debug.LogError(string.Format("{0} : {1} : {2}", null == Fsm ? string.Empty : Fsm.Name, GetType().Name, text));
		}

		internal FsmStateAction CloneAction()
		{
			return (FsmStateAction)MemberwiseClone();
		}
	}
}
