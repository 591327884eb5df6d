/*
 * Extends the shop entry with a quest-group gate: the entry is buyable only while the quest group
 * linked to its reward item is still locked, and its gainable state comes from that group. The
 * item ID and the group are looked up lazily and cached until UnInit.
 */
using UnityEngine;
using LitJson;

namespace Common
{
	public class AnnuityShopInfoImpl : ShopInfoImpl, AnnuityShopInfo
	{
		//accessor =======================
		public override bool isBuyable {
			get {
				// Both conditions must hold, so once the linked group reports unlocked the entry
				// can no longer be bought, even if the base purchase limits still allow it.
				return base.isBuyable && !questInfoGroup.isUnlock;
			}
		}
		public int unlockItemID {
			get {
				// A cached 0 means not yet resolved, so the lookup repeats on each read until the
				// first reward row yields an item.
				if (unlock_item_id_ == 0 && shopTableData.rewardID != 0) {
					RewardTableData data = GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataByID (shopTableData.rewardID);
					if (data == null) {
						return 0;
					}
					unlock_item_id_ = data.rewardData.itemID;
				}
				return unlock_item_id_;
			}
		}
		public QuestInfoGroup questInfoGroup {
			get {
				if (quest_info_group_ == null && unlockItemID != 0) {
					quest_info_group_ = AccountInfo<QuestInfoManager>.instance.GetQuestInfoGroupByUnlockItemID(unlockItemID);
				}
				return quest_info_group_;
			}
		}
		//member function ================================
		public override void Init ()
		{
			base.Init ();
		}
		public override void UnInit ()
		{
			base.UnInit ();
			
			// Clearing both caches makes the next read look them up again for whatever shop ID is
			// set at that point.
			unlock_item_id_ = 0;
			quest_info_group_ = null;
		}
		public override bool HasGainable ()
		{
			QuestInfoGroup group = questInfoGroup;
			return group != null && group.HasGainable ();
		}
		//member value ==============

		private int unlock_item_id_;
		QuestInfoGroup quest_info_group_;
	}
}
