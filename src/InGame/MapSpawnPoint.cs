/*
 * Marks a spawn location with an actor type and group id, which MapSpawnManager uses to group
 * points; explicit casts yield the point's position and rotation.
 */
using UnityEngine;

using Utility;

namespace InGame
{
    public class MapSpawnPoint : MonoObject
    {
        [SerializeField] private ActorType  actor_type_;
        [SerializeField] private int        group_id_ = 0;

        public ActorType actorType { get { return actor_type_; } set { actor_type_ = value; } }
        public int groupID { get { return group_id_; } set { group_id_ = value; } }

        //====================================================
        // Operator overroding
        //====================================================
        public static explicit operator Vector3(MapSpawnPoint data)
        {
            return data.position;
        }

        public static explicit operator Quaternion(MapSpawnPoint data)
        {
            return data.rotation;
        }
    }
}
