/*
 * Groups every stack of one item ID and spreads additions and removals across them, with each
 * stack capped at the table's maxOverlapCount. Supply fills existing non-full stacks first, then
 * asks the owning ItemInfoManagerImpl for new stacks to hold the rest. Consume drains stacks from
 * the end of the list and hands emptied ones to the owner for removal by uniqueID. Init must
 * supply the owner before either operation needs it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common {
	public abstract class ItemOverlapBinderImpl : ItemOverlapBinder {
		//============================================================
		// delegate
		//============================================================
		public delegate void OnSupply(ItemOverlapBinder binder, int value);
		public event OnSupply onSupply;
		//============================================================
		// delegate
		//============================================================
		public delegate void OnConsume(ItemOverlapBinder binder, int value);
		public event OnConsume onConsume;
		//============================================================
		public virtual int itemID {
			get { return item_id_; }
			set { item_id_ = value; }
		}
		public virtual int count {
			get {
                int sum = 0;
                // Sum over all stacks; an empty list gives 0.
                foreach(ItemInfoImpl v in info_list_) {
                    sum += v.count;
                }
                return sum;
			}
		}
        public int totalOverlapCount {
            // Capacity if every stack were full: 3 stacks with maxOverlapCount 5 give 15, so with
            // count 11 leftOverlapCount is 4.
            get { return info_list_.Count * itemTableData.maxOverlapCount; }
        }
        public int leftOverlapCount {
            get { return totalOverlapCount - count; }
        }
		public virtual ItemType itemType {
			get { return itemTableData.itemType; }
		}
		public virtual Texture iconTexture {
			get { return itemTableData.iconTexture; }
		}
		//============================================================
		public ItemTableData itemTableData {
			get {
				// Looked up once and cached, so itemID must be set before the first read; later
				// changes to itemID do not change the row returned.
				if (item_table_data_ == null) { item_table_data_ = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id_); }
				return item_table_data_;
			}
		}
		//============================================================
        private ItemInfoManagerImpl owner_;
		//============================================================
		private int item_id_;
		private ItemTableData item_table_data_;
		//============================================================        
		private List<ItemInfoImpl> info_list_ = new List<ItemInfoImpl>();
		//============================================================
		protected ItemOverlapBinderImpl() {
		}
		//============================================================
		public virtual void Init(ItemInfoManagerImpl owner) {
			owner_ = owner;
		}
		public virtual void UnInit() {
			// Drops the owner and the onSupply subscribers.
			owner_ = null;
			onSupply = null;
		}
		//============================================================
		public int GetCountOfItemInfo() {
			return info_list_.Count;
		}
		//------------------------------------------------------------
		public ItemInfo GetItemInfoInfoByIndex(int index) {
			// An index at or past the end returns null instead of throwing.
			if (index < info_list_.Count) { return info_list_[index]; }
			return null;
		}
        //============================================================
        public int GetCountOfCreateItemWhenAddition(int count)
        {
            // 작성된 컴바인 아이템 개수가 충분하다면 아이템을 생성할 필요 없음...
            if(leftOverlapCount >= count) { return 0; }

            // 10개가 필요한데 4개가 남았다면 1~3번째 (0~2)는 완성돼있고, 4~6(3~5), 7~9(6~8)은 미완성이니 생성해줘야함.
            return (count - leftOverlapCount + itemTableData.maxOverlapCount - 1) / itemTableData.maxOverlapCount; 
        }
        //------------------------------------------------------------
        public bool IsConsumable(int count) {
			// Subtracts each stack in turn and succeeds as soon as the request is covered. With no
			// stacks it returns false, even for a count of 0.
			foreach (ItemInfoImpl e in info_list_) {
                count -= e.count;
				if (0 >= count) { return true; }
			}
			return false;
		}
		//------------------------------------------------------------
		public virtual List<ItemInfo> Supply(int count) {
            // c is the amount still to place; each Supply(e, c) call returns what did not fit in
            // stack e.
            int c = count;

            // 기존 아이템의 빈곳에 채우기
            foreach (ItemInfoImpl e in info_list_) {
                if (e.isMaxCount) { continue; }
                c = Supply(e, c);
            }
            // 아직도 만들어야할게 남았다면
            // 새로운 아이템을 만들어주자
            List<ItemInfo> new_info_list = new List<ItemInfo>();
            while(0 < c) {
                // New stacks are appended without re-sorting and also collected into the returned
                // list, so callers see only the stacks created by this call.
                ItemInfoImpl e = owner_.CreateItemInfoInstance<ItemInfoImpl>(item_id_);
                if(e != null) {
                    info_list_.Add(e);
                    new_info_list.Add(e);
                    c = Supply(e, c);
                }
            }
            // 부족한 만큼 다 만들어서 빈칸 없음. -> 생성됬다는 이벤트 보냄
            if (onSupply != null) { onSupply(this, count); }
            return new_info_list;
		}
		//------------------------------------------------------------
		public virtual bool Consume(int count) {
			// 소비할 수 없는 경우 (갯수가 부족할 때)
			if (!IsConsumable(count)) { return false; }
            int c = count;
			List<ItemInfoImpl> remove_info_list = new List<ItemInfoImpl>();
			// Walks from the last stack backward, so after AddItemInfo's uniqueID sort the highest
			// IDs are drained first. It stops once the request is met.
			for (int i = info_list_.Count - 1; 0 <= i; --i) {                
				c = Consume(info_list_[i], c);
				// Emptied stacks are collected and passed to owner_.RemoveItemInfoByUID after the
				// loop; this method does not take them out of info_list_ itself.
				if (0 >= info_list_[i].count) { remove_info_list.Add(info_list_[i]); }
				if (0 >= c) { break; }
			}
			foreach (ItemInfoImpl e in remove_info_list) {
                owner_.RemoveItemInfoByUID(e.uniqueID);
			}
			if (onConsume != null) { onConsume(this, count); }
			return true;
		}
        //============================================================
        public void AddItemInfo(List<ItemInfoImpl> info_list) {
            info_list_.AddRange(info_list);
			// Keeps stacks ordered by ascending uniqueID, which sets the order in which Supply
			// fills them and Consume drains them.
			info_list_.Sort((ItemInfoImpl lhs, ItemInfoImpl rhs) => { return lhs.uniqueID.CompareTo(rhs.uniqueID); });
		}
		//------------------------------------------------------------
		public void RemoveItemInfo(int item_uid) {
			info_list_.RemoveAll((ItemInfoImpl v) => { return v.uniqueID == item_uid; });
		}
		//============================================================
		public int Supply(ItemInfoImpl item_info, int value) {
            int org_count = item_info.count;
            // Clamped at maxCount, and the return is what did not fit: count 3, max 5 and value 4
            // give count 5 and return 2.
            item_info.count = Mathf.Min(item_info.count + value, item_info.maxCount);
            return value - (item_info.count- org_count);
		}
		//------------------------------------------------------------
		public int Consume(ItemInfoImpl item_info, int value) {
            int org_count = item_info.count;
            // Clamped at 0, and the return is what is still owed: count 3 and value 5 give count 0
            // and return 2.
            item_info.count = Mathf.Max(item_info.count - value, 0);
            return value - (org_count - item_info.count);
		}
		//============================================================
	}
}
