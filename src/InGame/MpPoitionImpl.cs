/*
 * Mana potion use: if the owner is not dead, Execute restarts the cooldown, restores MP by the
 * table rate, takes one from the inventory stack and passes the restored amount to onExcute.
 * isActivate blocks use at full MP or with none left.
 */
using Common;

namespace InGame
{
    public class MpPoitionImpl : PotionImpl, MpPoition
    {
        private int item_id_ = 0;

        public override int itemID
        {
            get
            {
                // 0 means not yet looked up, so the query repeats while it returns 0.
                if(0 == this.item_id_)
                    this.item_id_ = GameTable<ItemTableDataManager>.instance.GetConsumableItemIDOfFirstByType(consumableType);

                return this.item_id_;
            }
        }

        public override ConsumableItemType consumableType { get { return ConsumableItemType.MpPotion; } }

        public override bool isActivate { get { return null != owner && !isEmpty && !owner.ability.isMaxMp; } }

        public override void Execute()
        {
            if (false == owner.HasCondition(ActorConditionFlags.Die))
            {
                ResetTimer();

                int recovery_mp = this.owner.RecoveryMpRate(this.consumableData.rate);
                this.binder.Consume(1);

                if (onExcute != null)
                    onExcute.Invoke(this, recovery_mp);
            }
        }
    }
}
