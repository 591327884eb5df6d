using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utility
{
	/// <summary>
	/// Knows the objects that MonoSingleton creates, and sends each live one the ResetSingleton
	/// message when the game starts over from CI.
	/// </summary>
	[Serializable]
	public class SingletonBuilder
	{
		private static List<GameObject> singleton_object_list_ = new List<GameObject>();

		internal static void AddSingletonObject(GameObject singleton_object)
		{
			singleton_object_list_.Add(singleton_object);
		}

		/// <summary>
		/// Resets the singletons in the order they were created; destroyed ones are dropped.
		/// </summary>
		public void SendResetMessage()
		{
			singleton_object_list_.RemoveAll((GameObject go) => { return null == go; });

			foreach (GameObject go in singleton_object_list_.ToArray())
			{
				go.SendMessage("ResetSingleton");
			}
		}
	}
}
