/*
 * Keeps a serialized list of prefab entries, each with a path and a GameObject, and finds the
 * prefab for a given path. Init rebuilds the lookup dictionary from the list, so lookups only work
 * after Init has run. An empty path or an unknown path returns null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
	public class ActorControllerObjectAssetData : GameAssetData<ActorControllerObjectAssetData>
	{
		[System.Serializable]
		public class AssetData
		{
			[SerializeField]
			public GameObject asset;
			[SerializeField]
			public string path = string.Empty;
		}

		public override void Init()
		{
			base.Init();

			data_dict_.Clear();
			// Dictionary.Add throws on a repeated key, so every entry in data_list_ needs a
			// distinct path.
			foreach(var data in data_list_)
			{
				data_dict_.Add(data.path, data);
			}
		}

		public override void UnInit()
		{
			base.UnInit();
		}

		public GameObject GetActorControllerObjectByPath(string path)
		{
			if(string.IsNullOrEmpty(path))
			{
				return null;
			}

			AssetData asset_data = null;
			if(data_dict_.TryGetValue(path, out asset_data))
			{
				return asset_data.asset;
			}

			return null;
		}

		[ContextMenu("Collect")]
		public override void Collect()
		{
		}

		private string MakeAssetPath(string path)
		{
			// For example, default_path_ "Actors" and path "Hero" give
			// "Assets/Actors/Hero.prefab", joined with the platform's path separator.
			return System.IO.Path.Combine(System.IO.Path.Combine("Assets", default_path_), string.Format("{0}.prefab", path));
		}

		[SerializeField]
		private List<AssetData> data_list_;
		[SerializeField]
		private string default_path_ = string.Empty;

		private Dictionary<string, AssetData> data_dict_ = new Dictionary<string, AssetData>();
	}
}
