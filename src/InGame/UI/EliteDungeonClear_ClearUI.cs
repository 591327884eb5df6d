/*
 * One clear marker that switches between an "on" object and an "off" object.
 */
namespace InGame.UI
{
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Utility;

    public class EliteDungeonClear_ClearUI : MonoObject
    {
        [SerializeField]
        private GameObject on_obj_;
        [SerializeField]
        private GameObject off_obj_;

        public void SetClear(bool clear)
        {
            // Exactly one of the two objects is active after each call.
            this.on_obj_.SetActive(clear);
            this.off_obj_.SetActive(!clear);
        }
    }
}
