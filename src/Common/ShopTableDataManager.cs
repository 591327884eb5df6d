/*
 * Looks up shop rows by position, id or store product id, and walks one category's rows by count
 * then index.
 */
namespace Common
{
    public interface ShopTableDataManager
    {
        int GetCountOfShopTableData();
        ShopTableData GetShopTableDataByIndex(int index);

        ShopTableData GetShopTableDataByID(int id);
        ShopTableData GetShopTableDataByProductID(string product_id);

        int GetCountOfCategoryShopTableData(ShopCategory category);
        ShopTableData GetCategoryShopTableDataByIndex(ShopCategory category, int index);
    }
}
