// Stands in for PoolManager (PathologicalGames.SpawnPool): a pool of copies of prefabs. Spawn hands
// out a despawned copy of the prefab when there is one, else makes a new copy with Object.Instantiate;
// Despawn deactivates a copy and keeps it for the next Spawn of its prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		// Prefab of every copy this pool made, and the despawned copies waiting per prefab.
		private readonly Dictionary<Transform, Transform> prefab_of_ = new Dictionary<Transform, Transform>();
		private readonly Dictionary<Transform, List<Transform>> despawned_ = new Dictionary<Transform, List<Transform>>();

		public Transform Spawn(Transform prefab, Transform parent)
		{
			Transform instance = null;
			List<Transform> waiting;
			if (despawned_.TryGetValue(prefab, out waiting))
			{
				while (0 < waiting.Count && null == instance)
				{
					instance = waiting[waiting.Count - 1];
					waiting.RemoveAt(waiting.Count - 1);
				}
			}

			if (null == instance)
			{
				var copy = (GameObject)Instantiate(prefab.gameObject);
				copy.name = prefab.name;
				instance = copy.transform;
				prefab_of_[instance] = prefab;
			}

			instance.SetParent(parent, false);
			instance.localPosition = prefab.localPosition;
			instance.localRotation = prefab.localRotation;
			instance.localScale = prefab.localScale;
			instance.gameObject.SetActive(true);
			return instance;
		}

		public void Despawn(Transform instance, Transform parent)
		{
			Transform prefab;
			if (null == instance || !prefab_of_.TryGetValue(instance, out prefab))
			{
				Debug.LogWarning(string.Format("{0} : {1} was not spawned by this pool", name, null == instance ? "null" : instance.name));
				return;
			}

			List<Transform> waiting;
			if (!despawned_.TryGetValue(prefab, out waiting))
			{
				waiting = new List<Transform>();
				despawned_.Add(prefab, waiting);
			}
			if (waiting.Contains(instance))
			{
				return;
			}

			instance.gameObject.SetActive(false);
			instance.SetParent(parent, false);
			waiting.Add(instance);
		}
	}
}
