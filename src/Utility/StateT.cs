using UnityEngine;

namespace Utility
{
	/// <summary>
	/// A state reachable from anywhere through State&lt;T&gt;.Instance, the last T that woke.
	/// </summary>
	public abstract class State<T> : State where T : State<T>
	{
		private static T instance_ = null;

		public static T Instance
		{
			get { return instance_; }
		}

		protected virtual void Awake()
		{
			instance_ = this as T;
		}

		protected virtual void OnDestroy()
		{
			if (this == instance_)
			{
				instance_ = null;
			}
		}
	}
}
