/*
 * Fills the combine material panel header: the inventory name as given, and the item count with
 * thousands separators, so 2500 shows as "2,500".
 */
using System;
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageMaterialItemViewInfoUI : MonoObject
    {
        [SerializeField]
        UILabel name_label_;
        [SerializeField]
        UILabel count_label_;

        public void SetName(string name) { name_label_.text = name; }
        public void SetCount(int   count) { count_label_.text = String.Format("{0:#,##0}", count); }
    }
}
