/*
 * Keeps a fixed pool of recovery popups for the focused player. Init hides and initializes every
 * item and subscribes to PotionSystem's onExcute event. Each potion use takes the first stopped
 * item and starts it, and MoveFrame advances them all. UnInit unsubscribes before tearing down, so
 * Refresh does not leave a second subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

namespace InGame.UI
{
	public class Game_PotionSeqUI : Utility.MonoObject 
	{
		[UnityEngine.SerializeField]
		private bool										auto_setting_ = false;

		//-----------------------------------------------------------
		private PlayerActor									player_actor_ = null;
		[UnityEngine.SerializeField]
		private List<Game_PotionSeqItemUI>					seq_item_list_ = new List<Game_PotionSeqItemUI>();

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
			foreach(var item in seq_item_list_)
			{
				item.SetActive(false);
				item.Init();
			}

			player_actor_ = ActorManager.instance.focusActor;

			PotionSystem.instance.onExcute += OnExcutePotion;
		}

		public void UnInit()
		{
			PotionSystem.instance.onExcute -= OnExcutePotion;

			foreach(var item in seq_item_list_)
			{
				item.UnInit();
				item.SetActive(false);
			}

			player_actor_ = null;
		}

		public void MoveFrame()
		{
			foreach(var item in seq_item_list_)
			{
				item.MoveFrame();
			}
		}

		public void Refresh()
		{
			UnInit();
			Init();
		}

		//-----------------------------------------------------------
		// EventHandler
		//-----------------------------------------------------------
		public void OnExcutePotion(Potion potion, int recovery)
		{
			// If every item is still running, the use is dropped and no popup appears; with three
			// items, a fourth use during their animations shows nothing.
			var item = GetStoppedSeqUI();
			if(item == null)
			{
				return;
			}
			// Activated before StartSeq; the item hides itself again when its animation ends.
			item.SetActive(true);
			item.StartSeq(player_actor_, potion.consumableType, recovery);
		}

		//-----------------------------------------------------------
		// Internal
		//-----------------------------------------------------------
		private Game_PotionSeqItemUI GetStoppedSeqUI()
		{
			foreach(var item in seq_item_list_)
			{
				if(item.isStopped)
				{
					return item;
				}
			}

			return null;
		}
	}
}
