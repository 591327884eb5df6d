/*
 * Gathers the game's static extension methods. They cover a ULP-tolerant double comparison, number
 * text with unit suffixes, string-to-number and string-to-enum conversion, flag tests, per-item
 * and per-list material lookups, inventory sorting, reward merging and a few Unity helpers.
 * ConvertToUnitText builds on CompareDoubleUlps and the suffix_ table, and the list versions of
 * the material lookups call the single-item versions. Most methods wrap their work in try/catch
 * and return a fallback (0, false, null, an Unknown member or another default) instead of
 * throwing, so a bad input looks the same to the caller as a real default value. No method keeps
 * state between calls; suffix_ is only read.
 */
using System;
using System.Collections.Generic;
using Common;

public static class ExtendMethod
{
    /// <summary>
    /// Unit suffixes for ConvertToUnitText: entry n stands for 1000^(n+1), so index 0 ("K") is
    /// thousands and the trailing comment on each entry is that power of 1000. The 34 entries cover
    /// values below 1000^35; larger values switch to E+ notation.
    /// </summary>
    static private string[] suffix_ = new[]
    {
        "K",//1
        "M",//2
        "G",//3
        "T",//4
        "P",//5
        "E",//6
        "Z",//7
        "Y",//8
        "AA",//9
        "BB",//10
        "CC",//11
        "DD",//12
        "EE",//13
        "FF",//14
        "GG",//15
        "HH",//16
        "II",//17
        "JJ",//18
        "KK",//19
        "LL",//20
        "MM",//21
        "NN",//22
        "OO",//23
        "PP",//24
        "QQ",//25
        "RR",//26
        "SS",//27
        "TT",//28
        "UU",//29
        "VV",//30
        "WW",//31
        "XX",//32
        "YY",//33
        "ZZ",//34
    };

    /// <summary>
    /// Returns 0 when x and y lie within ulpsTolerance representable doubles of each other, 1 if x
    /// is greater, and -1 otherwise. For doubles of the same sign, the IEEE 754 bit patterns read
    /// as long are ordered like the values, so their difference counts the doubles between them.
    /// For example, 1.0 and the double two steps above it differ by 2 and compare as 0 with the
    /// default tolerance of 4.
    /// </summary>
    static public int CompareDoubleUlps(this double x, double y, int ulpsTolerance = 4)
    {
        // The later sign test shifts these by 63, an arithmetic shift that gives -1 for a set sign
        // bit and 0 otherwise.
        long xInt = BitConverter.DoubleToInt64Bits(x);
        long yInt = BitConverter.DoubleToInt64Bits(y);
        double xyDiff = x - y;
        // If the signs are different, we are very close to 0.
        if (xInt >> 63 != yInt >> 63)
        {
            // Across signs, bit distance has no meaning, so only exact equality gives 0; this
            // still covers +0.0 against -0.0, and any other pair is ordered by the plain
            // difference.
            if (x == y) { return 0; }
            return (xyDiff > 0) ? 1 : -1;
        }

        long ulpsDiff = Math.Abs(xInt - yInt);
        if (ulpsDiff <= ulpsTolerance)
        {
            return 0;
        }
     
        // With a NaN operand, xyDiff is NaN, so xyDiff > 0 is false and the result is -1 when
        // outside tolerance.
        return (xyDiff > 0) ? 1 : -1;
    }

     /// <summary>
     /// The loop multiplies checkValue by 1000 while 1000*checkValue is not clearly above value
     /// (CompareDoubleUlps != 1), so checkValue ends at the largest power of 1000 not above value
     /// and suffixIndex at its suffix. Trace for 1500: 1000 vs 1500 gives -1, so checkValue becomes
     /// 1000 and the index 0; 1e6 vs 1500 gives 1 and the loop stops; 1500/1000 formats as "1.50K".
     /// </summary>
     static public string ConvertToUnitText(this double value)
    {
        int suffixIndex = -1;
        double checkValue = 1.0;
        // A value of exactly 1000 compares as 0, so it still enters the loop and prints "1.00K";
        // negative values compare as 1 at once and never enter it.
        while (CompareDoubleUlps(checkValue * 1000, value) != 1)
        {
            checkValue *= 1000.0f;
            ++suffixIndex;
        }

        // Only values below 1000 skip the loop. They print as whole numbers using Math.Round's
        // default midpoint-to-even rounding, so 2.5 gives "2" and -7.4 gives "-7".
        if (value < 1000 && -1 == suffixIndex)
        {
            return string.Format("{0}", Math.Round(value));
        }
	
        value /= checkValue;
        // Past the last suffix, the exponent is written out: index 34 means checkValue is 1000^35,
        // giving text such as "2.00E+105".
        if (suffixIndex < suffix_.Length)
            return string.Format("{0:#.00}{1}", value, suffix_[suffixIndex]);

        return string.Format("{0:#.00}E+{1}", value, (suffixIndex + 1) * 3);
    }

     /// <summary>
     /// Uses only the Hours, Minutes and Seconds components; TimeSpan.Hours excludes whole days, so
     /// 1 day 2 h 3 min 4 s becomes "02:03:04".
     /// </summary>
     static public string ToGameText(this TimeSpan span)
     {
         return string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
     }

    /// <summary>
    /// Shuffles a list's elements randomly
    /// </summary>
    /// <param name="list">The list to shuffle</param>
    static public void Shuffle<T>(this List<T> list)
    {
        System.Random idGenerator = new System.Random();

        int i;
        T tempValue;

        // Each index i, in order, is swapped with an index drawn from the whole range 0..Count-1,
        // which may be i itself. An empty list is left as is, and a new Random is created on every
        // call.
        for (i = 0; i < list.Count; i++)
        {
            int newIndex = idGenerator.Next(0, list.Count);
            tempValue = list[i];
            list[i] = list[newIndex];
            list[newIndex] = tempValue;
        }
    }

    /// <summary>
    /// Sets the layer on every descendant, depth first, by recursing into each child right after
    /// setting it; go's own layer is left unchanged.
    /// </summary>
    static public void SetChildLayerAll(this UnityEngine.GameObject go, int layer)
    {
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            var child = go.transform.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayerAll(child.gameObject, layer);
        }
    }

    /// <summary>
    /// Any exception gives 0, so null, non-numeric text and out-of-range numbers such as
    /// "3000000000" all return the same result as "0".
    /// </summary>
    static public int ToInt(this string text)
    {
        try
        {
            return int.Parse(text);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// Same fallback as ToInt, over the long range.
    /// </summary>
    static public long ToLong(this string text)
    {
        try
        {
            return long.Parse(text);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// float.Parse and double.Parse use the current culture's number format, so the accepted
    /// decimal separator follows that setting; any failure returns 0.
    /// </summary>
    static public float ToFloat(this string text)
    {
        try
        {
            return float.Parse(text);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    static public double ToDouble(this string text)
    {
        try
        {
            return double.Parse(text);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// bool.Parse accepts "True" or "False" in any letter case, with surrounding whitespace;
    /// anything else, including null and "1", returns false.
    /// </summary>
    static public bool ToBool(this string text)
    {
        try
        {
            return bool.Parse(text);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Enum.Parse here is case-sensitive and also accepts numeric strings, which succeed even for
    /// numbers with no named member, so "99" yields (CurrencyType)99. Only null, empty or unmatched
    /// text falls back to Unknown; every string-to-enum method below parses by these same rules.
    /// </summary>
    static public CurrencyType ToCurrencyType(this string text)
    {
        try
        {
            return (CurrencyType)Enum.Parse(typeof(CurrencyType), text);
        }
        catch (Exception)
        {
            return CurrencyType.Unknown;
        }
    }

    /// <summary>
    /// Converts by member name: the PriceType's name is looked up in CurrencyType, so a name with
    /// no CurrencyType counterpart yields Unknown.
    /// </summary>
    static public CurrencyType ToCurrencyType(this PriceType type)
    {
        try
        {
            return (CurrencyType)Enum.Parse(typeof(CurrencyType), type.ToString());
        }
        catch (Exception)
        {
            return CurrencyType.Unknown;
        }
    }

    static public AbilityType ToAbilityType(this string text)
    {
        try
        {
            return (AbilityType)Enum.Parse(typeof(AbilityType), text);
        }
        catch (Exception)
        {
            return AbilityType.Unknown;
        }
    }

    static public PropertyActiveType ToPropertyActiveType(this string text)
    {
        try
        {
            return (PropertyActiveType)Enum.Parse(typeof(PropertyActiveType), text);
        }
        catch (Exception)
        {
            return PropertyActiveType.Unknown;
        }
    }

    static public CombinableItemType ToCombinableItemType(this string text)
    {
        try
        {
            return (CombinableItemType)Enum.Parse(typeof(CombinableItemType), text);
        }
        catch (Exception)
        {
            return CombinableItemType.Unknown;
        }
    }

    static public ConsumableItemType ToConsumableItemType(this string text)
    {
        try
        {
            return (ConsumableItemType)Enum.Parse(typeof(ConsumableItemType), text);
        }
        catch (Exception)
        {
            return ConsumableItemType.Unknown;
        }
    }

    static public EquipmentItemType ToEquipmentItemType(this string text)
    {
        try
        {
            return (EquipmentItemType)Enum.Parse(typeof(EquipmentItemType), text);
        }
        catch (Exception)
        {
            return EquipmentItemType.Unknown;
        }
    }

    static public GemItemType ToGemItemType(this string text)
    {
        try
        {
            return (GemItemType)Enum.Parse(typeof(GemItemType), text);
        }
        catch (Exception)
        {
            return GemItemType.Unknown;
        }
    }

    static public ItemType ToItemType(this string text)
    {
        try
        {
            return (ItemType)Enum.Parse(typeof(ItemType), text);
        }
        catch (Exception)
        {
            return ItemType.Unknown;
        }
    }

    static public MonsterType ToMonsterType(this string text)
    {
        try
        {
            return (MonsterType)Enum.Parse(typeof(MonsterType), text);
        }
        catch (Exception)
        {
            return MonsterType.Unknown;
        }
    }

    static public OtherItemType ToOtherItemType(this string text)
    {
        try
        {
            return (OtherItemType)Enum.Parse(typeof(OtherItemType), text);
        }
        catch (Exception)
        {
            return OtherItemType.Unknown;
        }
    }

    /// <summary>
    /// Goes through the CurrencyType's name, and the string overload already returns Unknown when
    /// the name has no OtherItemType member.
    /// </summary>
    static public OtherItemType ToOtherItemType(this CurrencyType type)
    {
        try
        {
            return ToOtherItemType(type.ToString());
        }
        catch (Exception)
        {
            return OtherItemType.Unknown;
        }
    }

    /// <summary>
    /// Parses into PropertyActiveType exactly as ToPropertyActiveType does.
    /// </summary>
    static public PropertyActiveType ToPropertyType(this string text)
    {
        try
        {
            return (PropertyActiveType)Enum.Parse(typeof(PropertyActiveType), text);
        }
        catch (Exception)
        {
            return PropertyActiveType.Unknown;
        }
    }

    static public SkillType ToSkillType(this string text)
    {
        try
        {
            return (SkillType)Enum.Parse(typeof(SkillType), text);
        }
        catch (Exception)
        {
            return SkillType.Unknown;
        }
    }

    static public QuestType ToQuestType(this string text)
    {
        try
        {
            return (QuestType)Enum.Parse(typeof(QuestType), text);
        }
        catch (Exception e)
        {
            return QuestType.Unknown;
        }
    }

    static public QuestSpanType ToQuestSpanType(this string text)
    {
        try
        {
            return (QuestSpanType)Enum.Parse(typeof(QuestSpanType), text);
        }
        catch (Exception e)
        {
            return QuestSpanType.Unknown;
        }
    }

    static public ShopCategory ToShopCategory(this string text)
    {
        try
        {
            return (ShopCategory)Enum.Parse(typeof(ShopCategory), text);
        }
        catch (Exception)
        {
            return ShopCategory.Unknown;
        }
    }

    static public PriceType ToPriceType(this string text)
    {
        try
        {
            return (PriceType)Enum.Parse(typeof(PriceType), text);
        }
        catch (Exception)
        {
            return PriceType.Unknown;
        }
    }

    static public PriceType ToPriceType(this CurrencyType type)
    {
        try
        {
            return (PriceType)Enum.Parse(typeof(PriceType), type.ToString());
        }
        catch (Exception)
        {
            return PriceType.Unknown;
        }
    }

    static public ShopLimitedSaleType ToShopLimitedSaleType(this string text)
    {
        try
        {
            return (ShopLimitedSaleType)Enum.Parse(typeof(ShopLimitedSaleType), text);
        }
        catch (Exception)
        {
            return ShopLimitedSaleType.Unknown;
        }
    }

    static public DailyType ToDailyType(this string text)
    {
        try
        {
            return (DailyType)Enum.Parse(typeof(DailyType), text);
        }
        catch (Exception)
        {
            return DailyType.Unknown;
        }
    }

    static public MailType ToMailType(this string text)
    {
        try
        {
            return (MailType)Enum.Parse(typeof(MailType), text);
        }
        catch (Exception)
        {
            return MailType.Unknown;
        }
    }

    static public RankingType ToRankingType(this string text)
    {
        try
        {
            return (RankingType)Enum.Parse(typeof(RankingType), text);
        }
        catch (Exception e)
        {
            return RankingType.Unknown;
        }
    }

    static public RewardType ToRewardType(this string text)
    {
        try
        {
            return (RewardType)Enum.Parse(typeof(RewardType), text);
        }
        catch (Exception e)
        {
            return RewardType.Unknown;
        }
    }

    /// <summary>
    /// From here the fallbacks differ: None here, then Frame_60, Low and Max in the next three
    /// methods, so a caller cannot tell failed text from text that names that member.
    /// </summary>
    static public RewardGainType ToRewardGainType(this string text)
    {
        try
        {
            return (RewardGainType)Enum.Parse(typeof(RewardGainType), text);
        }
        catch (Exception)
        {
            return RewardGainType.None;
        }
    }

    static public FrameRateType ToFrameRateType(this string text)
    {
        try
        {
            return (FrameRateType)Enum.Parse(typeof(FrameRateType), text);
        }
        catch (Exception)
        {
            return FrameRateType.Frame_60;
        }
    }

    static public GraphicQualityType ToGraphicQualityType(this string text)
    {
        try
        {
            return (GraphicQualityType)Enum.Parse(typeof(GraphicQualityType), text);
        }
        catch
        {
            return GraphicQualityType.Low;
        }
    }

    static public RecordType ToRecordType(this string text)
    {
        try
        {
            return (RecordType)Enum.Parse(typeof(RecordType), text);
        }
        catch
        {
            return RecordType.Max;
        }
    }

    /// <summary>
    /// True only when every bit of flags2 is set in flags1, and always true when flags2 is zero;
    /// with flags1 = A|B, asking for A|C gives false.
    /// </summary>
    static public bool HasFlags(this ADType flags1, ADType flags2)
    {
        return (flags2 == (flags1 & flags2));
    }

    /// <summary>
    /// Returns true for the fifteen listed ability types and false for every other value, including
    /// Unknown.
    /// </summary>
    static public bool IsRateAbility(this AbilityType type)
    {
        try
        {
            switch (type)
            {
                case AbilityType.PhysicalPowerRate:
                case AbilityType.MagicalPowerRate:
                case AbilityType.PhysicalDefenceRate:
                case AbilityType.MagicalDefenceRate:
                case AbilityType.PenetrateRate:
                case AbilityType.PenetrateRateDefence:
                case AbilityType.AccuracyChance:
                case AbilityType.AccuracyChanceDefence:
                case AbilityType.CriticalChance:
                case AbilityType.CriticalChanceDefence:
                case AbilityType.CriticalPowerRate:
                case AbilityType.IgnoreDefenceDamageRate:
                case AbilityType.FixedDefenceRate:
                case AbilityType.MaxHpRate:
                case AbilityType.MaxMpRate:
                    return true;
                default:
                    return false;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Maps Frame_30 to 30 and every other value to 60, which matches the Frame_60 fallback of
    /// ToFrameRateType.
    /// </summary>
    static public int ToFrameValue(this FrameRateType type)
    {
        try
        {
            switch (type)
            {
                case FrameRateType.Frame_30:
                    return 30;
                case FrameRateType.Frame_60:
                    return 60;
                default:
                    return 60;
            }
        }
        catch (Exception)
        {
            return 60;
        }
    }

    /// <summary>
    /// Copies each element's itemID in list order. A null list or null element throws inside the
    /// loop, and the catch then returns null rather than an empty list; the other ToIDList
    /// overloads below work the same way.
    /// </summary>
    static public List<int> ToIDList(this List<EquipmentItemTableDataImpl> list)
    {
        try
        {
            var idList = new List<int>();
            foreach (var info in list)
            {
                idList.Add(info.itemID);
            }
            return idList;
        }
        catch (Exception e)
        {
            return null;
        }
    }

    static public List<int> ToIDList(this List<CombinableItemTableDataImpl> list)
    {
        try
        {
            var idList = new List<int>();
            foreach (var info in list)
            {
                idList.Add(info.itemID);
            }
            return idList;
        }
        catch (Exception)
        {
            return null;
        }
    }

    static public List<int> ToIDList(this List<ConsumableItemTableDataImpl> list)
    {
        try
        {
            var idList = new List<int>();
            foreach (var info in list)
            {
                idList.Add(info.itemID);
            }
            return idList;
        }
        catch (Exception e)
        {
            return null;
        }
    }

    static public List<int> ToIDList(this List<GemItemTableDataImpl> list)
    {
        try
        {
            var idList = new List<int>();
            foreach (var info in list)
            {
                idList.Add(info.itemID);
            }
            return idList;
        }
        catch (Exception)
        {
            return null;
        }
    }

    static public List<int> ToIDList(this List<OtherItemTableDataImpl> list)
    {
        try
        {
            var idList = new List<int>();
            foreach (var info in list)
            {
                idList.Add(info.itemID);
            }
            return idList;
        }
        catch (Exception e)
        {
            return null;
        }
    }



    /// <summary>
    /// Earring and Ring return 2, the six other listed equipment types return 1, and any other
    /// value returns 0.
    /// </summary>
    static public int GetCountOfSlot(this EquipmentItemType type)
    {
        switch (type)
        {
            case EquipmentItemType.Weapon:
                return 1;
            case EquipmentItemType.Helmet:
                return 1;
            case EquipmentItemType.Armor:
                return 1;
            case EquipmentItemType.Glove:
                return 1;
            case EquipmentItemType.Shoes:
                return 1;
            case EquipmentItemType.Necklace:
                return 1;
            case EquipmentItemType.Earring:
                return 2;
            case EquipmentItemType.Ring:
                return 2;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Dispatches on itemType and casts with as. If the runtime type does not match itemType, or
    /// info is null, the member access throws and the catch returns 0. Consumable and Other return
    /// 0 directly, and only unlisted types log an error.
    /// </summary>
    static public int GetUseMaterialExp(this ItemInfo info)
    {
        try
        {
            switch (info.itemType)
            {
                case ItemType.Equipment:
                    return (info as EquipmentItemInfo).materialGainExp;
                case ItemType.Combinable:
                    return (info as CombinableItemInfo).materialGainExp;
                case ItemType.Consumable:
                    return 0;
                case ItemType.Gem:
                    return (info as GemItemInfo).materialGainExp;
                case ItemType.Other:
                    return 0;
                default:
                    UnityEngine.Debug.LogError("not found itemtype");
                    return 0;
            }
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// Same dispatch as GetUseMaterialExp; types without a material price give
    /// CurrencyType.Unknown.
    /// </summary>
    static public CurrencyType GetUseMaterialPriceType(this ItemInfo info)
    {
        try
        {
            switch (info.itemType)
            {
                case ItemType.Equipment:
                    return (info as EquipmentItemInfo).materialUsePriceType;
                case ItemType.Combinable:
                    return (info as CombinableItemInfo).materialUsePriceType;
                case ItemType.Gem:
                    return (info as GemItemInfo).materialUsePriceType;
                case ItemType.Consumable:
                    return CurrencyType.Unknown;
                case ItemType.Other:
                    return CurrencyType.Unknown;
                default:
                    UnityEngine.Debug.LogError("not found itemtype");
                    return CurrencyType.Unknown;
            }
        }
        catch (Exception)
        {
            return CurrencyType.Unknown;
        }
    }

    static public int GetUseMaterialPrice(this ItemInfo info)
    {
        try
        {
            switch (info.itemType)
            {
                case ItemType.Equipment:
                    return (info as EquipmentItemInfo).materialUsePrice;
                case ItemType.Combinable:
                    return (info as CombinableItemInfo).materialUsePrice;
                case ItemType.Gem:
                    return (info as GemItemInfo).materialUsePrice;
                case ItemType.Consumable:
                    return 0;
                case ItemType.Other:
                    return 0;
                default:
                    UnityEngine.Debug.LogError("not found itemtype");
                    return 0;
            }
        }
        catch (Exception e)
        {
            return 0;
        }
    }

    /// <summary>
    /// Only Equipment and Combinable read a probability from their table data; every other type
    /// gives 0.
    /// </summary>
    static public float GetUseMaterialPropertyProb(this ItemInfo info)
    {
        try
        {
            switch (info.itemType)
            {
                case ItemType.Equipment:
                    return (info as EquipmentItemInfo).equipmentItemTableData.propertyMaterialProb;
                case ItemType.Combinable:
                    return (info as CombinableItemInfo).combinableItemTableData.propertyMaterialProb;
                case ItemType.Gem:
                    return 0.0f;
                case ItemType.Consumable:
                    return 0.0f;
                case ItemType.Other:
                    return 0.0f;
                default:
                    UnityEngine.Debug.LogError("not found itemtype");
                    return 0.0f;
            }
        }
        catch (Exception e)
        {
            return 0.0f;
        }
    }

    static public float GetUseMaterialLimitbreakProb(this ItemInfo info)
    {
        try
        {
            switch (info.itemType)
            {
                case ItemType.Equipment:
                    return (info as EquipmentItemInfo).equipmentItemTableData.limitbreakMaterialProb;
                case ItemType.Combinable:
                    return (info as CombinableItemInfo).combinableItemTableData.limitbreakMaterialProb;
                case ItemType.Gem:
                    return 0.0f;
                case ItemType.Consumable:
                    return 0.0f;
                case ItemType.Other:
                    return 0.0f;
                default:
                    UnityEngine.Debug.LogError("not found itemtype");
                    return 0.0f;
            }
        }
        catch (Exception e)
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Sums the per-item exp values. A null element already comes back as 0 from the per-item
    /// method, so only a null list reaches this catch.
    /// </summary>
    static public int GetUseMaterialExp(this List<ItemInfo> list)
    {
        try
        {
            int fullExp = 0;
            foreach (var info in list)
            {
                fullExp += info.GetUseMaterialExp();
            }
            return fullExp;
        }
        catch (Exception e)
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns the price type of the first element only, because the loop returns on its first
    /// pass; later items are not compared, and an empty list gives Unknown.
    /// </summary>
    static public CurrencyType GetUseMaterialPriceType(this List<ItemInfo> list)
    {
        try
        {
            foreach (var info in list)
            {
                return info.GetUseMaterialPriceType();
            }
            return CurrencyType.Unknown;
        }
        catch (Exception e)
        {
            return CurrencyType.Unknown;
        }
    }

    /// <summary>
    /// Sums per-item prices the same way the list overload of GetUseMaterialExp sums exp.
    /// </summary>
    static public int GetUseMaterialPrice(this List<ItemInfo> list)
    {
        try
        {
            int fullPrice = 0;
            foreach (var info in list)
            {
                fullPrice += info.GetUseMaterialPrice();
            }
            return fullPrice;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// Sorts in place by GetBattlePower, highest first, by negating the ascending comparison.
    /// List.Sort is not stable, so items with equal power may change their relative order.
    /// </summary>
    static public void SortBattlePower(this List<EquipmentItemInfo> list)
    {
        list.Sort((lhs, rhs) =>
            {
                return -lhs.GetBattlePower().CompareTo(rhs.GetBattlePower());
            });
    }

    /// <summary>
    /// Sorts in place by itemID, highest first.
    /// </summary>
    static public void SortInventory(this List<CombinableItemOverlapBinder> list)
    {
        list.Sort((lhs, rhs) =>
            {
                return -lhs.itemID.CompareTo(rhs.itemID);
            });
    }

    /// <summary>
    /// Sorts in place by a chain of keys, each checked only when the earlier ones tie. Equipped
    /// items come first, because the negated bool compare puts true before false. Then come grade
    /// high to low, equipment type ascending when both items are Equipment, and finally
    /// enhanceLevel, level and itemID, each high to low.
    /// </summary>
    static public void SortInventory(this List<ItemInfo> list)
    {
        list.Sort((lhs, rhs) =>
            {
                int compare = 0;
                compare = -lhs.isEquiped.CompareTo(rhs.isEquiped);
                if (compare != 0)
                {
                    return compare;
                }

                compare = -lhs.grade.CompareTo(rhs.grade);
                if (compare != 0)
                {
                    return compare;
                }

                // This key applies only when both sides are Equipment, and a mixed pair skips
                // straight to enhanceLevel. For example, two unequipped grade-3 items, a Weapon
                // and a Ring, are ordered by their numeric EquipmentItemType values before their
                // levels count.
                if (lhs.itemType == ItemType.Equipment && rhs.itemType == ItemType.Equipment)
                {
                    var lhsEquipment = lhs as EquipmentItemInfo;
                    var rhsEquipment = rhs as EquipmentItemInfo;

                    compare = lhsEquipment.equipmentItemType.CompareTo(rhsEquipment.equipmentItemType);
                    if (compare != 0)
                    {
                        return compare;
                    }
                }

                compare = -lhs.enhanceLevel.CompareTo(rhs.enhanceLevel);
                if (compare != 0)
                {
                    return compare;
                }

                compare = -lhs.level.CompareTo(rhs.level);
                if (compare != 0)
                {
                    return compare;
                }

                compare = -lhs.itemID.CompareTo(rhs.itemID);
                if (compare != 0)
                {
                    return compare;
                }
                return 0;
            });
    }

    /// <summary>
    /// Combines entries with the same itemID into one RewardData holding the summed count, when the
    /// incoming reward's table data marks it overlapable; other rewards are appended as separate
    /// entries. The result keeps first-occurrence order and replaces the list's contents in place.
    /// For example, overlapable 101x2, 101x3 and 202x1 become 101x5 and 202x1.
    /// </summary>
    static public void Merge(this List<RewardData> list)
    {
        List<RewardData> resultList = new List<RewardData>();

        foreach (var reward in list)
        {
            // FindIndex returns the first matching entry or -1, so a reward seen for the first
            // time is always appended.
            var result = resultList.FindIndex((find) => { return find.itemID == reward.itemID; });
            if (0 <= result && true == reward.itemTableData.isOverlapable)
            {
                // The stored entry is replaced by a new RewardData built from the itemID and the
                // summed count, rather than being modified.
                var changeData = new RewardData(reward.itemID, reward.count + resultList[result].count);
                resultList[result] = changeData;
                continue;
            }
            resultList.Add(reward);
        }

        list.Clear();
        list.AddRange(resultList);
    }

    /// <summary>
    /// Maps the five listed equipment types to part slots; Necklace, Earring, Ring and any other
    /// value give Unknown.
    /// </summary>
    static public ActorPartSlotType ToActorPartSlotType(this EquipmentItemType type)
    {
        switch (type)
        {
            case EquipmentItemType.Weapon:
                return ActorPartSlotType.Weapon;
            case EquipmentItemType.Helmet:
                return ActorPartSlotType.Helmat;
            case EquipmentItemType.Armor:
                return ActorPartSlotType.Armor;
            case EquipmentItemType.Glove:
                return ActorPartSlotType.Glove;
            case EquipmentItemType.Shoes:
                return ActorPartSlotType.Shoes;
            default:
                return ActorPartSlotType.Unknown;
        }
    }

    /// <summary>
    /// True for the five listed errors. None of them is in IsCritialError's set, so a type can be
    /// at most one of the two.
    /// </summary>
    static public bool IsRestartError(this Net.ServerErrorType type)
    {
        switch (type)
        {
            case Net.ServerErrorType.FailedUnkown:
            case Net.ServerErrorType.FailedCommunication:
            case Net.ServerErrorType.FailedSaveInvalidUserID:
            case Net.ServerErrorType.FailedCloseServer:
            case Net.ServerErrorType.FailedExpireSessionKey:
                return true;
            default:
                return false;
        }
    }

    static public bool IsCritialError(this Net.ServerErrorType type)
    {
        switch (type)
        {
            case Net.ServerErrorType.FailedBlockUser:
            case Net.ServerErrorType.FailedDifferenceSessionKey:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Unlike the ADType overload, this is an any-bit test: A|B against A|C gives true, and a zero
    /// flags2 gives false.
    /// </summary>
    static public bool HasFlags(this OutGame.UI.TopBarFlags flags1, OutGame.UI.TopBarFlags flags2)
    {
        return (0 != (flags1 & flags2));
    }

    /// <summary>
    /// All-bits test, like the ADType overload.
    /// </summary>
    static public bool HasFlags(this EliteDungeonClearGradeType flags1, EliteDungeonClearGradeType flags2)
    {
        return (flags2 == (flags1 & flags2));
    }

    static public InGame.ActorType ToActorType(this string text)
    {
        try
        {
            return (InGame.ActorType)Enum.Parse(typeof(InGame.ActorType), text);
        }
        catch (Exception)
        {
            return InGame.ActorType.Unknown;
        }
    }

    /// <summary>
    /// Any-bit test, like the TopBarFlags overload.
    /// </summary>
    static public bool HasFlags(this InGame.ActorConditionFlags flags1, InGame.ActorConditionFlags flags2)
    {
        return (0 != (flags1 & flags2));
    }

   /// <summary>
   /// Unparseable text falls back to en_US.
   /// </summary>
   static public Utility.LanguageType ToLanguageType(this string text)
    {
        try
        {
            return (Utility.LanguageType)Enum.Parse(typeof(Utility.LanguageType), text);
        }
        catch (Exception e)
        {
            return Utility.LanguageType.en_US;
        }
    }

    /// <summary>
    /// Calls SetActive only when the GameObject's own active flag differs from show, so repeated
    /// calls with the same value do nothing. activeSelf ignores parents, so a widget under an
    /// inactive parent still counts as active here. Any exception, such as one from a null widget,
    /// is swallowed.
    /// </summary>
    static public void SetActive(this UIWidget widget, bool show)
    {
        try {
            if (show != widget.gameObject.activeSelf) {
                widget.gameObject.SetActive(show);
            }
        } catch (Exception) { }
    }
}
