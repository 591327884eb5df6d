using UnityEngine;

namespace Common
{
    /// <summary>
    /// Base of the asset catalogs (path → asset). Init makes the catalog the shared instance;
    /// GameAssetDataManager calls Init on every catalog.
    /// </summary>
    public abstract class GameAssetData<T> : MonoBehaviour where T : GameAssetData<T>
    {
        public static T instance = null;

        public virtual void Init()
        {
            GameAssetData<T>.instance = this as T;
        }

        public virtual void UnInit()
        {
            if (GameAssetData<T>.instance == this)
            {
                GameAssetData<T>.instance = null;
            }
        }

        public virtual void Collect()
        {
        }

        /// <summary>
        /// Stands in for a missing prefab: an empty, inactive object named after the path, kept
        /// across scene loads.
        /// </summary>
        protected static GameObject CreateBlankObject(string path)
        {
            GameObject blank = new GameObject(path);
            blank.SetActive(false);
            Object.DontDestroyOnLoad(blank);
            return blank;
        }
    }
}
