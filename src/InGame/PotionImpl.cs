/*
 * Shared base for consumable potions. Cooldown is a timer that counts up from 0 after each use
 * until it reaches coolTime. Init sets the timer to the table cooldown so a new potion is ready,
 * MoveFrame advances it, and subclasses call ResetTimer from Execute. The inventory binder and
 * table row are fetched lazily by itemID. Tutorial mode swaps in a 0.5 second cooldown and a count
 * of 999.
 */
using UnityEngine;

using Common;

namespace InGame
{
    public abstract class PotionImpl : Potion
    {
        public delegate void OnExcute(Potion potion, int recovery);
        public OnExcute                 onExcute { get; set; }

        private PlayerActor             owner_              = null;

        private float                   cooltime_timer_     = 0f;

        private bool                    tutorial_model_     = false;

        private ConsumableItemOverlapBinder     binder_ = null;

        private ConsumableItemTableData consumable_data_ = null;

        public abstract int itemID { get; }
        public abstract ConsumableItemType consumableType { get; }

        public PlayerActor owner { get { return this.owner_; } }

        public ConsumableItemOverlapBinder binder
        {
            get
            {
                // Cached once found. While the inventory has no binder for the id, the lookup
                // repeats and count reads 0.
                if(null == this.binder_)
                    this.binder_ = AccountInfo<ItemInfoManager>.instance.GetItemOverlapBinderByItemID<ConsumableItemOverlapBinder>(itemID);

                return this.binder_;
            }
        }

        public ConsumableItemTableData consumableData
        {
            get
            {
                // Fetched again whenever itemID no longer matches the cached row.
                if(null == this.consumable_data_ || this.itemID != this.consumable_data_.itemID)
                    this.consumable_data_ = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(itemID) as ConsumableItemTableData;

                return this.consumable_data_;
            }
        }

        public bool isCoolTime      { get { return this.cooltime_timer_ < this.coolTime; } }
        public float leftCoolTime   { get { return Mathf.Max(0f, this.coolTime - cooltime_timer_); } }
        /// <summary>
        /// Fraction of the cooldown still to go. For example, cooldown 10 and timer 2.5 give 0.75;
        /// it is 0 once the timer reaches the cooldown.
        /// </summary>
        public float leftCoolTimeRate { get { return 1f - Mathf.Min(1f, cooltime_timer_ / this.coolTime); } }
        public float coolTime       { get { return tutorial_model_? 0.5f : consumableData.coolTime; } }
        public bool isTutorialMode  { get { return tutorial_model_; } set { tutorial_model_ = value; } }

        public abstract bool isActivate { get; }

        public Texture iconTexture { get { return this.consumableData.iconTexture; } }

        public int count            
        {
            get
            {
                // Tutorial mode reports a fixed stock, so isEmpty is false whatever the inventory
                // holds.
                if(tutorial_model_)
                    return 999;

                if(null != binder)
                    return binder.count;

                return 0;
            }
        }

        public bool isEmpty         { get { return count == 0? true:false; } }

        //====================================================
        // Potion Interface
        //====================================================
        public virtual void Init(PlayerActor owner)
        {
            this.owner_ = owner;

            this.cooltime_timer_ = consumableData.coolTime;
        }

        public virtual void UnInit()
        {
            this.owner_ = null;
        }

        public virtual void MoveFrame()
        {
            // The timer stops once the cooldown is reached, so it rests at or just past coolTime.
            if (isCoolTime)
            {
                cooltime_timer_ += Time.deltaTime;
            }
        }

        public abstract void Execute();

        public void ResetTimer()
        {
            cooltime_timer_ = 0;
        }

    }
} // namespace InGame
