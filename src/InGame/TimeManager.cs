/*
 * Component that sets itself as the static instance on Awake and offers a deltaTime property.
 */
using UnityEngine;

namespace InGame
{
	public class TimeManager : MonoBehaviour
	{
		public static TimeManager instance;

		private float time_scale_;

		public float deltaTime
		{
			get { return 0.0f; }
		}

		private void Awake()
		{
			instance = this;

		}
	}
}
