/*
 * Indexes the scene's spawn points for runtime lookup and draws them as editor gizmos. Awake
 * builds two maps from the serialized list: points grouped by actor type and group id, and each
 * type's distinct group ids. Callers can then walk from group index to group id to point index.
 * Every public lookup reads those maps, so Awake must have run first. Lookups that find nothing
 * return true, 0 or null instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;

namespace InGame
{
    public class MapSpawnManager : MonoBehaviour
    {
        public static MapSpawnManager instance = null;

        [SerializeField] private List<MapSpawnPoint>    spawn_point_list_   = new List<MapSpawnPoint>();

        /// <summary>
        /// Works as a one-shot inspector toggle. When ticked in edit mode, the next selected-gizmo
        /// pass refills the list from child objects and clears the flag.
        /// </summary>
        [SerializeField] private bool                   auto_setting_           = false;
        /// <summary>
        /// When true, gizmos draw only while this object is selected. When false, they draw every
        /// frame whether or not it is selected.
        /// </summary>
        [SerializeField] private bool                   show_guid_selected_     = true;
        [SerializeField] private float                  gizmo_box_scale_        = 1f;

        private Dictionary<ActorType, List<int>>        group_id_dict_ = null;
        private Dictionary<Tuple<ActorType, int>, List<MapSpawnPoint>> spawn_point_dict_ = null;

        //====================================================
        // Public Methods
        //====================================================
        public bool IsInvalid(ActorType type, int group_id, int index)
        {
            // True when the type and group pair has no entry, or when the index is not below its
            // point count.
            List<MapSpawnPoint> point_list = null;
            if(spawn_point_dict_.TryGetValue(new Tuple<ActorType, int>(type, group_id), out point_list))
            {
                if(index < point_list.Count)
                    return false;
            }

            return true;
        }

        public int GetCountOfGroupID(ActorType type)
        {
            List<int> group_id_list = new List<int>();
            if(group_id_dict_.TryGetValue(type, out group_id_list))
                return group_id_list.Count;

            return 0;
        }

        public int GetGroupIDByIndex(ActorType type, int index)
        {
            List<int> group_id_list = new List<int>();
            // Maps a group index from 0 to GetCountOfGroupID minus 1 to its group id, in order of
            // first appearance. A missing type or an index past the end gives 0.
            if(group_id_dict_.TryGetValue(type, out group_id_list))
            {
                if(index < group_id_list.Count)
                    return group_id_list[index];
            }

            return 0;
        }

        public List<MapSpawnPoint> GetSpawnPointList(ActorType type, int group_id)
        {
            List<MapSpawnPoint> point_list = null;
            // The stored list itself is returned, so changes the caller makes to it also change
            // later lookups. A missing pair gives null.
            if(spawn_point_dict_.TryGetValue(new Tuple<ActorType, int>(type, group_id), out point_list))
            {
                return point_list;
            }

            return null;
        }

        public int GetCountOfSpawnPoint(ActorType type, int group_id)
        {
            List<MapSpawnPoint> point_list = null;
            if(spawn_point_dict_.TryGetValue(new Tuple<ActorType, int>(type, group_id), out point_list))
            {
                return point_list.Count;
            }

            return 0;
        }

        public MapSpawnPoint GetSpawnPointByIndex(ActorType type, int group_id, int index)
        {
            List<MapSpawnPoint> point_list = null;
            // A missing pair, or an index at or past the count, gives null.
            if(spawn_point_dict_.TryGetValue(new Tuple<ActorType, int>(type, group_id), out point_list))
            {
                if(index < point_list.Count)
                    return point_list[index];
            }

            return null;
        }

        //====================================================
        // Private Methods
        //====================================================
        private void OnDrawGizmos()
        {
            if(show_guid_selected_)
                return;

            DrawGuid();
        }

        private void OnDrawGizmosSelected()
        {
            if(false == show_guid_selected_)
                return;

            DrawGuid();

            if(Application.isPlaying)
                return;

            if(auto_setting_)
            {
                spawn_point_list_.Clear();
                spawn_point_list_.AddRange(GetComponentsInChildren<MapSpawnPoint>());

                auto_setting_ = false;
            }
        }

        private void DrawGuid()
        {
            // Grouping is rebuilt from the list on every draw rather than taken from the Awake
            // maps, so the gizmos follow list edits in the editor.
            var spawn_point_dict = CollectSpawnPointDictionary();
            foreach(var doItr in spawn_point_dict)
            {
                // Bounds start at opposite extremes, so the first active point sets both min and
                // max.
                Vector3 min = Vector3.one *  int.MaxValue;
                Vector3 max = Vector3.one * -int.MaxValue;

                foreach (var point in doItr.Value)
                {
                    // Inactive points are not drawn and do not count toward the group's bounds.
                    if(false == point.activeSelf)
                        continue;

                    max = Vector3.Max(max, point.position);
                    min = Vector3.Min(min, point.position);

                    Gizmos.color = GetColorByType(point.actorType);
                    // The matrix places the unit cube at the point's own position, rotation and
                    // scale, so DrawCube is given the origin.
                    Gizmos.matrix = Matrix4x4.TRS(point.position, point.rotation, point.localScale);
                    Gizmos.DrawCube(Vector3.zero, Vector3.one * gizmo_box_scale_);
                }

                // Reset to identity because the group bounds are in world space.
                Gizmos.matrix = Matrix4x4.identity;
                // The wire box is centered on the bounds and padded by 1.2 box scales. For
                // example, points at x 0 and 4 with scale 1 give center 2 and width 5.2.
                Gizmos.DrawWireCube(Vector3.Lerp(min, max, 0.5f), max - min + Vector3.one * (this.gizmo_box_scale_ * 1.2f));
            }
        }

        private Dictionary<Tuple<ActorType, int>, List<MapSpawnPoint>> CollectSpawnPointDictionary()
        {
            Dictionary<Tuple<ActorType, int>, List<MapSpawnPoint>> spawn_point_dict = new Dictionary<Tuple<ActorType, int>, List<MapSpawnPoint>>();
            foreach(var point in spawn_point_list_)
            {
                if(null == point)
                    continue;

                // Each key pairs actor type with group id. Points keep their list order within a
                // group, and null entries are skipped.
                var key = new Tuple<ActorType, int>(point.actorType, point.groupID);
                if(false == spawn_point_dict.ContainsKey(key))
                    spawn_point_dict.Add(key, new List<MapSpawnPoint>());

                spawn_point_dict[key].Add(point);
            }

            return spawn_point_dict;
        }

        private Dictionary<ActorType, List<int>> CollectGroupIDDictionary()
        {
            // Each type gets one entry per distinct group id, in order of first appearance in the list.
            Dictionary<ActorType, List<int>> group_id_dict = new Dictionary<ActorType, List<int>>();
            foreach(var point in spawn_point_list_)
            {
                if(null == point)
                    continue;

                if(false == group_id_dict.ContainsKey(point.actorType))
                    group_id_dict.Add(point.actorType, new List<int>());

                if(false == group_id_dict[point.actorType].Contains(point.groupID))
                    group_id_dict[point.actorType].Add(point.groupID);
            }

            return group_id_dict;
        }

        private Color GetColorByType(ActorType actor_type)
        {
            // Player points draw translucent green, monster points translucent red, and any other
            // type opaque white.
            Color color = Color.white;
            switch(actor_type)
            {
                case ActorType.Player:  color = new Color(0.3f, 1f, 0.3f, 0.5f);    break;
                case ActorType.Monster: color = new Color(1f, 0.3f, 0.3f, 0.5f);    break;
            }

            return color;
        }

        //====================================================
        // MonoBehaviour Overrides
        //====================================================
        private void Awake()
        {
            MapSpawnManager.instance = this;

            // Both maps are built once here, from the list as serialized at load.
            this.spawn_point_dict_ = CollectSpawnPointDictionary();
            this.group_id_dict_ = CollectGroupIDDictionary();
        }
    }
}
