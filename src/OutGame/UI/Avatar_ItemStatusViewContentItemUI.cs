/*
 * Contract that the content list calls on each section: Init fills it from an item, and UnInit is
 * called on teardown.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public abstract class Avatar_ItemStatusViewContentItemUI : Utility.MonoObject
	{
        public abstract void Init(ItemInfo info);
        public abstract void UnInit();
	}
}
