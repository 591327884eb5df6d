/*
 * Stack of combinable item infos reachable by index, with one grade, kind and table row for the
 * whole stack and a random enhance-level roll.
 */
namespace Common
{
    public interface CombinableItemOverlapBinder : ItemOverlapBinder {
        int grade {get;}
        
        CombinableItemType combinableItemType {get;}
		CombinableItemTableData combinableItemTableData {get;}

        int GetCountOfCombinableItemInfo();
		CombinableItemInfo GetCombinableItemInfoByIndex(int index);

        int GetEnhanceLevelByRandomChoice();
    }
}
