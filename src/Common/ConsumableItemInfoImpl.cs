/*
 * Holds a consumable item's quantity on top of ItemInfoImpl and takes its consumable type from the
 * item's table row. The count is written into the base class's JSON save and read back on load.
 */
using LitJson;


namespace Common
{    
    public class ConsumableItemInfoImpl : ItemInfoImpl, ConsumableItemInfo, ItemInfo
    {    
        private int count_;
        public ConsumableItemInfoImpl()
        {
        }

        public ConsumableItemType consumableItemType
        {
            get 
            {
                return consumableItemTableData.consumableType;
            }
        }

        public ConsumableItemTableData consumableItemTableData
        {
            get {
                // Returns null when the table row is not a ConsumableItemTableData, and
                // consumableItemType then throws.
                return itemTableData as ConsumableItemTableData;
            }
        }

        public override int count
        {
            get { return count_; }
            set { count_ = value; }
        }
        
        public override JsonData SaveToJsonData()
        {
            JsonData jdata = base.SaveToJsonData();
            jdata["count"] = count_;

            return jdata;            
        }
        
        /// <summary>
        /// A failed base load returns false before the count is touched, and a null count keeps the
        /// current value.
        /// </summary>
        public override bool LoadFromJsonData(JsonData jdata)
        {
            bool ret = base.LoadFromJsonData(jdata);
            if (ret == false)
                return false;

            if (jdata["count"] != null)
                count_ = (int)jdata["count"];

            return true;
        }        
    }
}
