/*
 * Puts a given name string into a single label with no formatting.
 */
using Common;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewNameUI : Utility.MonoObject
    {
        [SerializeField, MyGUILabel, Label("名前ラベル")]
        private UILabel name_label_ = default;


        public void SetName(string name)
        {
            name_label_.text = name;
        }
    }
}
