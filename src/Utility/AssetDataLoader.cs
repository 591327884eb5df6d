/*
 * Declares a pairing of a path with a loaded Unity asset, and a static method that, given a root
 * path, creates a new list of such pairs and returns it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utility
{
    public class AssetDataLoader
    {
        public class AssetData<T> where T : Object
        {
            public string path { get; set; }

            public T asset { get; set; }
        }

        public static List<AssetData<T>> LoadAssetDataList<T>(string root_path) where T : UnityEngine.Object
        {
            List<AssetData<T>> list = new List<AssetData<T>>();

            return list;
        }
    }
}
