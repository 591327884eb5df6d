using UnityEngine;

namespace Utility
{
	/// <summary>
	/// One shared component of type T. Nobody places it in a scene: the first access to instance
	/// creates a GameObject named after T that holds it and survives scene changes.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T instance_ = null;

		public static T instance
		{
			get
			{
				if (null == instance_)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance_ = go.AddComponent<T>();
					SingletonBuilder.AddSingletonObject(go);
				}

				return instance_;
			}
		}

		/// <summary>
		/// True while no live instance exists; reading it never creates one.
		/// </summary>
		public static bool IsInvalid
		{
			get { return null == instance_; }
		}

		/// <summary>
		/// Called by SingletonBuilder.SendResetMessage before the game restarts from CI.
		/// </summary>
		public virtual void ResetSingleton()
		{
		}
	}
}
