/*
 * Declares the gem category enum and the read-only row for gem items. The row adds to
 * ItemTableData the gem category, rarity and grade, links to level and sub-ability tables, a level
 * cap, and extraction and elevation costs.
 */
namespace Common
{
    public enum GemItemType
    {
        Unknown = -1,

        MaxHp,
        Attack,
        Defence,
        CriticalChance,
        CriticalDefence,
        Penetrate,
        Accuracy,
        Elasticity,
        Evade,
        PenetrateDefence,
        AccuracyDefence,

        /// <summary>
        /// Max is 11, one past AccuracyDefence.
        /// </summary>
        Max,
    }

    //--------------------------------------------//
    public interface GemItemTableData : ItemTableData 
    {
        Common.GemItemType gemItemType { get; }
        int rarity { get; }
        int grade { get; }    
        int levelDataID { get; }
        int subAbilityDataID { get; }
        int maxLevel { get; }
        Common.CurrencyType extractionPriceType { get; }
        int extractionPrice { get; }

        bool isElevationable { get; }
        int elevationItemID { get; }
        Common.CurrencyType elevationPriceType { get; }
        int elevationPrice { get; }
    }
}
