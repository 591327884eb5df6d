/*
 * Switches two groups of objects in opposite directions. Set(true) activates the first list and
 * deactivates the second, and Set(false) does the reverse. An object in both lists ends with the
 * second list's state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common.UI
{
    public class UIToggleObjects : Utility.MonoObject
    {
        [SerializeField]
        private List<GameObject> active_object_list_ = null;

        [SerializeField]
        private List<GameObject> deactive_object_list_ = null;

        public void Set(bool active)
        {
            foreach (GameObject go in active_object_list_)
            {
                go.SetActive(active);
            }

            foreach (GameObject go in deactive_object_list_)
            {
                go.SetActive(!active);
            }
        }
    }
}
