/*
 * Holds the player's two potions, one HP and one MP, and relays their use through a single
 * onExcute event. Init builds both potions and indexes them both in order and by consumable type.
 * SetOwnerActor then binds each potion to the player actor, and MoveFrame ticks them every frame.
 * UnInit unhooks and clears them, so Init can run again afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace InGame
{
	public class PotionSystem : MonoBehaviour
	{
        public static PotionSystem instance = null;

        public delegate void OnExcute(Potion potion, int recovery);

        public event OnExcute onExcute;

        private List<PotionImpl> potion_list_ = new List<PotionImpl>();
        /// <summary>
        /// Keyed by consumable type. Dictionary.Add throws on a duplicate key, so Init must not run
        /// twice without UnInit in between.
        /// </summary>
        private Dictionary<Common.ConsumableItemType, PotionImpl> potion_dict_ = new Dictionary<Common.ConsumableItemType, PotionImpl>();

        public void Init()
        {
            {
                // The HP potion is added first, so it sits at index 0 and the MP potion at index
                // 1.
                PotionImpl potion = CreatePotionByConsumableType(Common.ConsumableItemType.HpPotion);
                potion.onExcute += new PotionImpl.OnExcute(OnExcuteReceive);
                potion_list_.Add(potion);
                potion_dict_.Add(potion.consumableType, potion);
            }
            {
                PotionImpl potion = CreatePotionByConsumableType(Common.ConsumableItemType.MpPotion);
                potion.onExcute += new PotionImpl.OnExcute(OnExcuteReceive);
                potion_list_.Add(potion);
                potion_dict_.Add(potion.consumableType, potion);
            }
        }

        public void UnInit()
        {
            foreach(PotionImpl potion in potion_list_)
            {
                potion.UnInit();
                potion.onExcute -= new PotionImpl.OnExcute(OnExcuteReceive);
            }
            potion_list_.Clear();
            potion_dict_.Clear();
        }

        public void MoveFrame()
        {
            foreach(PotionImpl potion in potion_list_)
            {
                potion.MoveFrame();
            }
        }

        /// <summary>
        /// A null actor is ignored. Otherwise each potion's Init(actor) is called, so this must
        /// come after Init has filled the list.
        /// </summary>
        public void SetOwnerActor(PlayerActor actor)
        {
            if( null == actor )
            {
                return;
            }

            foreach(PotionImpl potion in potion_list_)
            {
                potion.Init(actor);
            }
        }

        public int GetCountOfPotion()
        {
            return potion_list_.Count;
        }

        public Potion GetPotionByIndex(int index)
        {
            // Any index past the end of the list gives null.
            if( index < potion_list_.Count )
            {
                return potion_list_[index];
            }
            return null;
        }

        public Potion GetPotionByConsumableType(Common.ConsumableItemType type)
        {
            PotionImpl potion = null;
            if( potion_dict_.TryGetValue(type, out potion) )
            {
                return potion;
            }
            return null;
        }

        /// <summary>
        /// Sets the flag on the potions that exist now; potions built by a later Init start without
        /// it.
        /// </summary>
        public void SettingTutorialMode()
        {
            foreach(PotionImpl potion in potion_list_)
            {
                potion.isTutorialMode = true;
            }
        }

        /// <summary>
        /// Only HpPotion and MpPotion have implementations; any other type returns null.
        /// </summary>
        private PotionImpl CreatePotionByConsumableType(Common.ConsumableItemType type)
        {
            switch(type)
            {
            case Common.ConsumableItemType.HpPotion:
                return new HpPotionImpl();

            case Common.ConsumableItemType.MpPotion:
                return new MpPoitionImpl();
            }
            return null;
        }

        /// <summary>
        /// Passes each potion's use and its recovery amount on to this system's subscribers, such
        /// as PlayState.
        /// </summary>
        private void OnExcuteReceive(Potion potion, int recovery)
        {
			if (onExcute != null)
				onExcute(potion, recovery);
        }

        private void Awake()
        {
            instance = this;
        }
    }
}
