/*
 * Looks up audio clips, passing the clip name as the asset path.
 */
using UnityEngine;

namespace Common
{
    public class SoundAssetData : GameAssetData<SoundAssetData, AudioClip>
    {
        public AudioClip GetSoundByName(string name)
        {
            return GetAssetByPath(name);
        }
    }
}
