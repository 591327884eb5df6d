namespace Common
{
    /// <summary>
    /// Values are implicit ordinals starting at LoginDaily = 0. Inserting a member shifts every
    /// later value, including Max.
    /// </summary>
    public enum QuestType
    {
        Unknown = -1,		    // 알 수 없는 타입

        LoginDaily,             // 하루 한번 접속 퀘스트
        KillMonster,            // N마리 잡기
        KillLevelMonster,       // 몬스터 레벨 N마리 잡기
        KillTypeMonster,        // 몬스터 종류 N마리 잡기
        AttackMonster,          // N마리에게 일반 공격 당하기
        UseHpPotion,            // HP포션 사용하기
        UseMpPotion,            // MP포션 사용하기
        UseSkill,               // 스킬 사용하기
        Combo,                  // 몇 콤보 이상하기

        /// <summary>
        /// The level-based dungeon clears take values 9 to 12.
        /// </summary>
        ClearLevelNormalDungeon,    // 몇 레벨 이상 일반 던전 클리어
        ClearLevelEliteDungeon,     // 몇 레벨 이상 엘리트 던전 클리어
        ClearLevelDailyDungeon,     // 몇 레벨 이상 데일리 던전 클리어
        ClearLevelInfinityDungeon,  // 몇 레벨 이상 인피니티 던전 클리어

        /// <summary>
        /// ClearStage is 13. The per-dungeon stage clears follow at 14 to 17.
        /// </summary>
        ClearStage,                     // 스테이지 N번 클리어
        ClearNormalDungeonStage,        // 일반 던전 N개 스테이지 클리어
        ClearEliteDungeonStage,         // 이리트 던전 N개 스테이지 클리어
        ClearDailyDungeonStage,         // 데일리 던전 N개 스테이지 클리어
        ClearInfinityDungeonStage,      // 인피니티 던전 N개 스테이지 클리어

        ClearSweepInfinityDungeon,      // 인피니티 던전 소탕
        ClearQuestGroup,                // 퀘스트 그룹 N개 완료
        WatchAdvertisement,             // 광고 보기

        BuyShopItem,            // 일반 상품 구입
        BuyGachaShopItem,       // 가챠 상품 구입

        /// <summary>
        /// Item gains by kind take 23 to 26. GainCoin is 35.
        /// </summary>
        GainEquipmentItem,      // 장비 아이템 N개 획득
        GainCombinableItem,     // 조합형 아이템 N개 획득
        GainConsumableItem,     // 소비형 아이템 N개 획득
        GainGemItem,            // 보석 아이템 N개 획득

        GainOtherItem,          // 재료 아이템 N개 획득
        GainLevelUpItem,        // 성장 재료 아이템 N개 획득
    
        GainWeaponElevationItem,    // 무기 연마석 N개 획득
        GainArmorElevationItem,     // 방어구 연마석 N개 획득
        GainAccessoryElevationItem, // 수식품 연마석 N개 획득

        GainWeaponEnhanceItem,      // 무기 강화석 N개 획득
        GainArmorEnhanceItem,       // 방어구 강화석 N개 획득
        GainAccessoryEnhanceItem,   // 수식품 강화석 N개 획득

        GainCoin,               // 골드 N개 획득

        GainGradeEquipmentItem, // n 등급 이상 장비 획득
        GainGradeCombinableItem,// n 등급 이상 조합 획득
        GainGradeGemItem,       // 보석 n 등급 이상 획득

        LevelUpAvatar,  // 아바타 n번 레벨업
        LevelUpElixir,  // 엘릭서 n번 레벨업
        LevelUpSkill,   // 스킬 n번 레벨업

        /// <summary>
        /// The level-up, enhance, elevation and combine entries run from 42 to 51.
        /// </summary>
        LevelUpEquipmentItem,   // 장비 아이템 n번 레벨업
        LevelUpGemItem,         // 보석 아이템 n번 레벨업

        EnhanceEquipmentItem,           // 장비 아이템 n번 강화 시도
        EnhanceSuccessEquipmentItem,    // 장비 아이템 n번 강화 시도 성공
        EnhancefailureEquipmentItem,    // 장비 아이템 n번 강화 시도 실패
        ChangeAbilityEquipmentItem,     // 장비 아이템 n번 강화 재설정

        ElevationEquipmentItem, // 장비 아이템 n번 연마시도
        ElevationGemItem,       // 보석 아이템 n번 연마시도

        CombineEquipmentItem,       // 장비 아이템 n개 진화
        LimitbreakEquipmentItem,    // 장비 아이템 n개 한계돌파

        PropertyUpEquipmentItem,        // 장비 아이템 n개 특성 강화 시도
        PropertySuccessEquipmentItem,   // 장비 아이템 n개 특성 강화 성공
        PropertyFailureEquipmentItem,   // 장비 아이템 n개 특성 강화 실패

        UseMaterialEquipmentItem,       // 장비 아이템 n개에 재료 추가
        UseMaterialGemItem,             // 보석 아이템 n개에 재료 추가
        UseMaterialEnhanceProtectItem,  // 강화 보호 아이템 n개 사용

        /// <summary>
        /// Add new types here, before Max, so existing values keep their numbers.
        /// </summary>
        UnlockSkill,                    // 스킬 n번 해금

        /// <summary>
        /// Max is 59, the count of real types from LoginDaily (0) to UnlockSkill (58).
        /// </summary>
        Max
    }
}
