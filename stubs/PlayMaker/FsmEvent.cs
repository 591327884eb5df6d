// Stands in for PlayMaker (HutongGames.PlayMaker): events (FsmEvent), where an action sends one
// (FsmEventTarget) and the GameObject an action works on (FsmOwnerDefault).
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	/// <summary>An event, known by its name: two events of the same name are the same event.</summary>
	public class FsmEvent
	{
		private static readonly Dictionary<string, FsmEvent> events_ = new Dictionary<string, FsmEvent>();

		public FsmEvent(string name) { Name = name; }

		public string Name { get; private set; }

		/// <summary>Sent by a state when all its actions have finished.</summary>
		public static FsmEvent Finished { get { return GetFsmEvent("FINISHED"); } }

		public static FsmEvent GetFsmEvent(string name)
		{
			FsmEvent found;
			if (!events_.TryGetValue(name, out found))
			{
				found = new FsmEvent(name);
				events_.Add(name, found);
			}
			return found;
		}

		public static bool operator ==(FsmEvent a, FsmEvent b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
			return a.Name == b.Name;
		}

		public static bool operator !=(FsmEvent a, FsmEvent b) { return !(a == b); }

		public override bool Equals(object obj) { return this == (obj as FsmEvent); }

		public override int GetHashCode() { return null == Name ? 0 : Name.GetHashCode(); }

		public override string ToString() { return Name; }
	}

	public class FsmEventTarget
	{
		public enum EventTarget
		{
			Self,
			GameObject
		}

		public EventTarget target;

		/// <summary>With EventTarget.GameObject: every FSM on this object gets the event.</summary>
		public FsmOwnerDefault gameObject;

		public static FsmEventTarget Self { get { return new FsmEventTarget { target = EventTarget.Self }; } }
	}

	public enum OwnerDefaultOption
	{
		UseOwner,
		SpecifyGameObject
	}

	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption { get; set; }

		public FsmGameObject GameObject { get; set; }
	}
}
