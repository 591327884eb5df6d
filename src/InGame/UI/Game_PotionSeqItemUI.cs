/*
 * Animates one recovery popup that rises from an actor's centre. StartSeq binds the actor, shows
 * the type child that matches the potion and marks the item as running. MoveFrame then moves it
 * until time_ has passed and hides it, which sets isStopped so the pool in Game_PotionSeqUI can
 * reuse it.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

namespace InGame.UI
{
	public class Game_PotionSeqItemUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private List<Game_PotionSeqItemTypeUI>		potion_type_ui_list_;

		//-----------------------------------------------------------
		// Info
		//-----------------------------------------------------------
		private Actor								actor_ = null;
		/// <summary>
		/// Seconds since the last StartSeq; it is divided by time_ to get the animation ratio.
		/// </summary>
		private float								timer_ = 0.0f;
		private bool								stopped_ = true;
		private float								time_ = 0.5f;

		//-----------------------------------------------------------
		// Get
		//-----------------------------------------------------------
		public bool isStopped
		{
			get { return stopped_; }
		}

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
		}

		public void UnInit()
		{
			actor_ = null;
		}

		public void StartSeq(Actor actor, ConsumableItemType type, int recovery)
		{
			timer_ = 0.0f;
			actor_ = actor;
			localPosition = InGameUI.instance.GamePositionToUILocalPosition(actor_.centerPosition, UIAnchor.Side.Center);

			foreach(var potion_ui in potion_type_ui_list_)
			{
				if(type == potion_ui.consumableType)
				{
					potion_ui.SetActive(true);
					potion_ui.SetRecovery(recovery);
				}
				else
				{
					potion_ui.SetActive(false);
				}
			}

			stopped_ = false;
		}

		public void MoveFrame()
		{
			if(!stopped_ && null != actor_)
			{
				timer_ += UnityEngine.Time.deltaTime;

				// The base point is worked out again from the actor's current position every
				// frame, so the popup follows a moving actor while it rises 100 units. At timer_
				// 0.25 of time_ 0.5, the easing runs at ratio 0.5.
				var start = InGameUI.instance.GamePositionToUILocalPosition(actor_.centerPosition, UIAnchor.Side.Center);
				var pos = start;
				pos.y = Utility.EaseInOut.easeOutCubic(pos.y, pos.y + 100.0f, Mathf.Clamp(timer_ / time_, 0.0f, 1.0f));
				localPosition = pos;

				// It ends only once the ratio passes 1, so the last frame drawn sits at the
				// clamped full 100-unit offset.
				if (1.0f < timer_ / time_)
				{
					stopped_ = true;
					SetActive(false);
				}
			}
		}

	}
}
