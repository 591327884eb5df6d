/*
 * Describes an owned gem. It holds its equip location as a settable slot UID and index, its
 * experience in absolute and relative form, its material value when consumed, its gem and level
 * rows, its main and sub abilities, and its battle power. Level-up, elevation and clone results
 * come back as the concrete GemItemInfoImpl type rather than as this interface.
 */
namespace Common
{
    //--------------------------------------------//
    public interface GemItemInfo : ItemInfo
    {
        int equipedSlotUID { get; set; }
        int equipedSlotIndex { get; set; }

        /// <summary>
        /// Of the three equip fields, only equipedItemUID has no setter.
        /// </summary>
        int equipedItemUID { get; }

        int absoluteExp { get; }
        int relativeExp { get; }
        float relativeExpRate { get; }
        int maxLevel { get; }

        int materialGainExp { get; }
        Common.CurrencyType materialUsePriceType { get; }
        int materialUsePrice { get; }

        Common.GemItemType gemItemType { get; }
        GemItemTableData gemItemTableData { get; }
        ItemLevelTableData levelTableData { get; }

        bool IsUsableExpMaterial(int item_id);

        GemItemInfoImpl GetNextLevelItem(int exp);
        GemItemInfoImpl GetNextElevationItem();

        GemItemInfoImpl CloneItem();

        int GetCountOfSubAbilityData();
        AbilityData GetSubAbilityDataByIndex(int index);
        AbilityData GetSubAbilityDataByAbilityType(Common.AbilityType ability_type);

        int GetCountOfMainAbilityData();
        AbilityData GetMainAbilityDataByIndex(int index);
        AbilityData GetMainAbilityDataByAbilityType(Common.AbilityType ability_type);

        double GetAbilityValue(Common.AbilityType ability_type);

        double GetBattlePower();
    }
}
