/*
 * Defines the common contract for one page of the upgrade list, plus a generic base that holds a
 * listener of one page-specific type. Subclasses call base.Init before using the listener and
 * base.UnInit last.
 */
using UnityEngine;
using Utility;
using OutGame.FSM;
using Common;

namespace OutGame.UI
{
	public abstract class UpgradeItem_PageListItemUI : MonoObject
	{
		public abstract SmeltEquipmentItemPageType smeltEquipmentItemPageType { get; }

		public abstract void Init();

		public abstract void UnInit();

		public abstract void Refresh();

		public abstract void MoveFrame();

		public abstract void RefreshChangeResult();

		public abstract void RefreshMaterialView();
	}

	/// <summary>
	/// LISTENER is limited to reference types so the as-cast in Init and the null assignment in
	/// UnInit compile.
	/// </summary>
	public class UpgradeItem_PageListItemUI<LISTENER> : UpgradeItem_PageListItemUI where LISTENER : class
	{
		[SerializeField]
		UpgradeItemPageUI owner_;

		LISTENER listener_;

		/// <summary>
		/// The generic base reports Unknown.
		/// </summary>
		public override SmeltEquipmentItemPageType smeltEquipmentItemPageType { get { return SmeltEquipmentItemPageType.Unknown ; } }

		public LISTENER listener { get { return listener_; } }

		public override void Init()
		{
			// The as-cast gives null when the owner's listener is not a LISTENER, so a wrong
			// listener surfaces only on first use.
			listener_ = owner_.listener as LISTENER;
		}

		public override void UnInit()
		{
			listener_ = null ;
		}

		public override void Refresh()
		{
		}

		public override void MoveFrame()
		{
		}

		public override void RefreshChangeResult()
		{
		}

		public override void RefreshMaterialView()
		{
		}
	}
}
