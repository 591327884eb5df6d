/*
 * Loads item sub-ability rows from XML into an in-memory table and serves lookups by position and
 * by id. ParseItem builds one record per row and stores it in both a dictionary keyed by id and a
 * list in parse order, so both lookups return the same record objects. The count and index lookups
 * read the list, and the id lookup reads the dictionary.
 */
using System.Collections.Generic;
using System.Xml;


namespace Common
{
  /// <summary>
  /// 아이템 부속능력 데이터관리자 구현.
  /// </summary>
  public class ItemSubAbilityTableDataManagerImpl :
    GameTable<ItemSubAbilityTableDataManager>,
    ItemSubAbilityTableDataManager
  {
    public ItemSubAbilityTableDataManagerImpl() : base() {}
    
    /// <summary>
    /// 담당하는 게임테이블타입.
    /// </summary>
    override public GameTableType[] types
    {
      get
      {
        // Builds a new array on every get, and it holds only ItemSubAbility.
        return new GameTableType[]
        {
          GameTableType.ItemSubAbility,
        };
      }
    }
    
    /// <summary>
    /// 아이템부속능력데이터 개수를 구한다.
    /// </summary>
    public int GetCountOfItemSubAbilityTableData()
    {
      return data_list_.Count;
    }
    
    /// <summary>
    /// 아이템부속능력데이터를 구한다.
    /// 인덱스 주의 할 것.
    /// </summary>
    public ItemSubAbilityTableData GetItemSubAbilityTableDataByIndex(int index)
    {
      // Any index at or beyond the count returns null instead of throwing.
      if (index < data_list_.Count)
      {
        return data_list_[index];
      }

      return null; 
    }
    
    /// <summary>
    /// 아이템부속능력데이터를 구한다.
    /// </summary>
    public ItemSubAbilityTableData GetItemSubAbilityTableDataByID(int id)
    {
      ItemSubAbilityTableDataImpl data = null;

      // An id that was never parsed yields null.
      if (data_dict_.TryGetValue(id, out data))
      {
        return data;
      }

      return null;
    }
    
    /// <summary>
    /// 아이템을 파싱한다.
    /// </summary>
    override public void ParseItem(int index, XmlReader reader)
    {
      string id = reader.GetAttribute("id");
      string name = reader.GetAttribute("name");
      string reset_price = reader.GetAttribute("reset_price");
      string sub_ability_count = reader.GetAttribute("sub_ability_count");
              
      List<AbilityData> ability_list = new List<AbilityData>();
      
      // Reads the attribute pairs ability_type1/ability_value1 through
      // ability_type4/ability_value4. Pairs whose type converts to Unknown are skipped, so a row
      // with two recognised types gets a two-entry list.
      for (int i = 0; i < 4; ++i)
      {
        string ability_type = reader.GetAttribute(string.Format("ability_type{0}", i+1));
        string ability_value = reader.GetAttribute(string.Format("ability_value{0}", i+1));
        
        if (ability_type.ToAbilityType() != AbilityType.Unknown)
        {
          ability_list.Add(new AbilityData(ability_type.ToAbilityType(), ability_value.ToDouble()));
        }
      }
            
      ItemSubAbilityTableDataImpl data = new ItemSubAbilityTableDataImpl();
      data.id = id.ToInt();
      data.name = name;
      data.subAbilityCount = sub_ability_count.ToInt();
      // The reset currency is fixed to RedCash and is not read from the row.
      data.resetPriceType = CurrencyType.RedCash;
      data.resetPrice = reset_price.ToInt();
      data.SetAbilityList(ability_list);
      
      // Dictionary.Add throws on a repeated id before the list add runs, so the list never gains a
      // duplicate.
      data_dict_.Add(data.id, data);
      data_list_.Add(data);
    }
        
    private Dictionary<int, ItemSubAbilityTableDataImpl> data_dict_ = new Dictionary<int, ItemSubAbilityTableDataImpl>();
    private List<ItemSubAbilityTableDataImpl> data_list_ = new List<ItemSubAbilityTableDataImpl>();
  }
}
