/*
 * Represents one pending reward dropped by a killed monster. It is either granted at once or shown
 * as a pooled RewardObject whose finished sequence triggers the grant. The owner supplies the
 * visual object through onCreareRewardObject and takes it back through onDestroyRewardObject, so
 * those handlers must be attached before Init and UnInit run. Granting goes through the account's
 * RewardInfoManager at most once per Init, guarded by gained_, and the outcome is reported through
 * onSuccessGainItem or onFailedGainItem. Callers run Init and then PlaySeq, with MoveFrame each
 * frame, and StopSeq or GainRewardImmediate can cut the sequence short.
 */
using UnityEngine;

namespace InGame
{
    public class MonsterRewardImpl : MonsterReward
    {
        public delegate RewardObject OnCreareRewardObject();
        public delegate void OnDestroyRewardObject(RewardObject reward_obj);

        public delegate void OnSuccessGainItem(MonsterRewardImpl reward);
        public delegate void OnFailedGainItem(MonsterRewardImpl reward);

        public event OnCreareRewardObject onCreareRewardObject;
        public event OnDestroyRewardObject onDestroyRewardObject;

        public event OnSuccessGainItem onSuccessGainItem;
        public event OnFailedGainItem onFailedGainItem;


        private int monster_uid_;
        public int monsterUID
        {
            get
            {
                return monster_uid_;
            }
            set
            {
                monster_uid_ = value;
            }
        }


        /// <summary>
        /// Worked out again on each read from the item table, so it always follows the current
        /// rewardInfo.
        /// </summary>
        public RewardItemType rewardItemType
        {
            get
            {
                return GetRewardTypeByItemID(rewardInfo.itemID);
            }
        }


        private Common.RewardInfo reward_info_;
        public Common.RewardInfo rewardInfo
        {
            get
            {
                return reward_info_;
            }
            set
            {
                reward_info_ = value;
            }
        }


        private bool gained_ = false;
        public bool isGained
        {
            get
            {
                return gained_;
            }
        }


        /// <summary>
        /// Experience rewards skip the visual sequence, and PlaySeq grants them straight away.
        /// </summary>
        public bool isGainImmediate
        {
            get
            {
                return RewardItemType.Exp == rewardItemType;
            }
        }


        private RewardObject reward_object_ = null;
        public void Init()
        {
            if( onCreareRewardObject != null )
            {
                // The object starts hidden; PlaySeq shows it only for rewards that are not granted
                // immediately.
                reward_object_ = onCreareRewardObject();
                reward_object_.SetActive(false);
            }
            // Resetting the guard here means a reused instance can be granted again after a new
            // Init.
            gained_ = false;
        }

        public void UnInit()
        {
            if( onDestroyRewardObject != null )
            {
                // The handler gets the object even when it is null; the manager's despawn handler
                // ignores null.
                onDestroyRewardObject(reward_object_);
            }
            reward_object_ = null;
        }

        public void MoveFrame()
        {
            if( null != reward_object_ )
            {
                reward_object_.MoveFrame();
            }
        }

        public void PlaySeq(Vector3 position)
        {
            if(isGainImmediate)
            {
                GainRewardItem();
            }
            else if(null != reward_object_)
            {
                reward_object_.SetActive(true);
                // rewardType must be set before StartSeq, which picks the visible child by its int
                // value.
                reward_object_.rewardType = rewardItemType;
                reward_object_.position = position;
                reward_object_.Init();
                reward_object_.StartSeq();
                // The handler is attached after StartSeq, and OnFinishSeq removes it again when
                // the sequence ends.
                reward_object_.onFinish += new RewardObject.OnFinish(OnFinishSeq);
            }
        }

        public void StopSeq()
        {
            if( null != reward_object_ )
            {
                // Only a sequence that is still playing is torn down. Once it has finished,
                // OnFinishSeq has already hidden the object and removed the handler.
                if( reward_object_.isPlaying )
                {
                    reward_object_.StopSeq();
                    reward_object_.UnInit();
                    reward_object_.onFinish -= new RewardObject.OnFinish(OnFinishSeq);
                    reward_object_.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The visual is stopped first so its finish handler is detached, and then the item is
        /// granted. Rewards that were already granted stop at the isGained check.
        /// </summary>
        public void GainRewardImmediate()
        {
            StopSeq();
            GainRewardItem();
        }

        private void GainRewardItem()
        {
            // This guard makes the grant happen at most once, whether it comes from PlaySeq,
            // OnFinishSeq or GainRewardImmediate.
            if( isGained )
            {
                return;
            }

            // The grant is looked up by the reward's unique ID with the NoSendMailIfCantCreateItem
            // option, and success is read from the returned info's isGained.
            Common.RewardInfo info = Common.AccountInfo<Common.RewardInfoManager>.instance.GainRewardByRewardUID(reward_info_.uniqueID, Common.GainRewardOption.NoSendMailIfCantCreateItem);
            if(info.isGained)
            {
                if( onSuccessGainItem != null )
                {
                    onSuccessGainItem(this);
                } 
            }
            else
            {
                if( onFailedGainItem != null )
                {
                    onFailedGainItem(this);
                }
            }
            // Set even when the grant failed, so a failed reward is never retried.
            gained_ = true;
        }

        private void OnFinishSeq()
        {
            // Runs when RewardObject raises onFinish. The handler is unhooked and the object
            // hidden before the item is granted.
            reward_object_.onFinish -= new RewardObject.OnFinish(OnFinishSeq);
            reward_object_.SetActive(false);
            GainRewardItem();
        }

        /// <summary>
        /// Maps an item ID to a visual category. An item missing from the table, or one marked
        /// Other that is not OtherItemTableData, gives Unknown, and any non-Other item gives
        /// ItemBox. Other items map Coin, RedCash and Exp to their own types and everything else to
        /// ItemBox. For example, an Other item of type Exp returns Exp, which makes isGainImmediate
        /// true.
        /// </summary>
        private RewardItemType GetRewardTypeByItemID(int item_id)
        {
            Common.ItemTableData data = Common.GameTable<Common.ItemTableDataManager>.instance.GetItemTableDataByID(item_id);
            if( null == data )
            {
                return RewardItemType.Unknown;
            }

            if( Common.ItemType.Other != data.itemType )
            {
                return RewardItemType.ItemBox;
            }

            Common.OtherItemTableData conv_data = data as Common.OtherItemTableData;
            if( null == conv_data )
            {
                return RewardItemType.Unknown;
            }

            switch(conv_data.otherItemType)
            {
            case Common.OtherItemType.Coin:
                return RewardItemType.Coin;

            case Common.OtherItemType.RedCash:
                return RewardItemType.RedCash;

            case Common.OtherItemType.Exp:
                return RewardItemType.Exp;

            default:
                return RewardItemType.ItemBox;
            }
        } 
    }
}
