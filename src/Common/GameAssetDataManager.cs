/*
 * Init fills each of the eight catalog fields through Prepare and then calls that catalog's Init,
 * which builds its path dictionary and makes it the shared GameAssetData<T>.instance. The typed
 * lookups, such as GetAttackObjectByPath, go through that instance, so they work only after this
 * Init. UnInit goes over the same fields in the same order, and each catalog clears the shared
 * instance only if it still points to itself.
 */
using UnityEngine;
using Utility;

namespace Common
{
    /// <summary>
    /// Initialises every asset catalog. A catalog not set here is taken from this object, or
    /// added to it (empty: every lookup then gives a blank placeholder).
    /// </summary>
    public class GameAssetDataManager : MonoSingleton<GameAssetDataManager>
    {
        [SerializeField]
        private ActorObjectAssetData actor_object_asset_data_;
        [SerializeField]
        private ActorPartObjectAssetData actor_part_object_asset_data_;
        [SerializeField]
        private ActorControllerObjectAssetData actor_controller_object_asset_data_;
        [SerializeField]
        private GameIconAssetData game_icon_asset_data_;
        [SerializeField]
        private SoundAssetData sound_asset_data_;
        [SerializeField]
        private UIObjectAssetData ui_object_asset_data_;
        [SerializeField]
        private EffectObjectAssetData effect_object_asset_data_;
        [SerializeField]
        private AttackObjectAssetData attack_object_asset_data_;

        private bool is_inited_ = false;

        public bool isInited
        {
            get { return is_inited_; }
        }

        public void Init()
        {
            // A catalog whose list repeats a path throws from its Init on Dictionary.Add, so the
            // catalogs after it stay uninitialised.
            Prepare(ref actor_object_asset_data_).Init();
            Prepare(ref actor_part_object_asset_data_).Init();
            Prepare(ref actor_controller_object_asset_data_).Init();
            Prepare(ref game_icon_asset_data_).Init();
            Prepare(ref sound_asset_data_).Init();
            Prepare(ref ui_object_asset_data_).Init();
            Prepare(ref effect_object_asset_data_).Init();
            Prepare(ref attack_object_asset_data_).Init();

            // This is set only after all eight Init calls return, so a throw above leaves the
            // manager not inited.
            is_inited_ = true;
        }

        public void UnInit()
        {
            // Without this guard, UnInit before Init could reach a field that Prepare never
            // filled.
            if (!is_inited_)
                return;

            actor_object_asset_data_.UnInit();
            actor_part_object_asset_data_.UnInit();
            actor_controller_object_asset_data_.UnInit();
            game_icon_asset_data_.UnInit();
            sound_asset_data_.UnInit();
            ui_object_asset_data_.UnInit();
            effect_object_asset_data_.UnInit();
            attack_object_asset_data_.UnInit();

            is_inited_ = false;
        }

        /// <summary>
        /// The inspector reference is used first, then a component already on this object, then a
        /// new empty one. The ref writes the choice back, so UnInit calls the same catalog that
        /// Init used. Unity's null check also treats a destroyed component as missing.
        /// </summary>
        private T Prepare<T>(ref T asset_data) where T : Component
        {
            if (null == asset_data)
                asset_data = gameObject.GetComponent<T>();
            if (null == asset_data)
                asset_data = gameObject.AddComponent<T>();
            return asset_data;
        }
    }
}
