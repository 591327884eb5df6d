// Part of the ad stand-ins (Unity Ads, AdColony): a hidden component that answers an ad network's
// callbacks on the next frame, as the real networks answer later rather than inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	internal class AdPlayer : MonoBehaviour
	{
		private static AdPlayer instance_;

		private readonly List<Action> next_frame_ = new List<Action>();

		/// <summary>Runs the action on the next frame.</summary>
		public static void Later(Action action)
		{
			if (null == instance_)
			{
				var go = new GameObject("AdPlayer");
				DontDestroyOnLoad(go);
				instance_ = go.AddComponent<AdPlayer>();
			}
			instance_.next_frame_.Add(action);
		}

		private void Update()
		{
			var due = next_frame_.ToArray();
			next_frame_.Clear();
			foreach (var action in due)
			{
				action();
			}
		}
	}
}
