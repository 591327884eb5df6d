/*
 * Holds a stackable item's quantity on top of ItemInfoImpl. Grade, material experience and
 * material price come from the item's table row, and the count is added to the JSON that the base
 * class saves and loads.
 */
using LitJson;

namespace Common
{
    public class CombinableItemInfoImpl : ItemInfoImpl, CombinableItemInfo, ItemInfo
    {    
        private int count_;
        public CombinableItemInfoImpl()
        {
        }        

        public CombinableItemType combinableItemType
        {
            get 
            {
                return combinableItemTableData.combinableType;
            }
        }

        public CombinableItemTableData combinableItemTableData
        {
            get {
                // The 'as' cast yields null when the table row is not a CombinableItemTableData,
                // and every property above and below that reads from it then throws a
                // NullReferenceException.
                return itemTableData as CombinableItemTableData;
            }
        }
    
        public override int grade
        {
            get { return combinableItemTableData.grade; }
        }

        public int materialGainExp
        {
            get { return combinableItemTableData.materialGainExp; }
        }

        public CurrencyType materialUsePriceType
        { 
            get { return combinableItemTableData.materialUsePriceType; }
        }

        public int materialUsePrice
        {
            get { return combinableItemTableData.materialUsePrice; }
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
        /// The count is read only after the base load succeeds, and a null count leaves the current
        /// value in place.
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
