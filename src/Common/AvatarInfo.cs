/*
 * One owned avatar: a unique ID separate from its table avatarID, its equipment and elixir slots
 * by UID and by object, two exp tracks (level and achievement) with their table rows, and ability
 * and battle-power queries.
 */
namespace Common {
	public interface AvatarInfo {
		int uniqueID {get;}
		
		int avatarID {get;}

		int itemEquipSlotUID {get;}

		int elixirSlotUID {get;}

		/// <summary>
		/// Level exp is double and achievement exp is int; ExpUp and AchievementExpUp take the
		/// matching types.
		/// </summary>
		double absoluteExp {get;}
		double relativeExp {get;}
		float relativeExpRate {get;}

		int level {get;}
		int maxLevel {get;}
		bool isMaxLevel {get;}

		int achievementAbsoluteExp {get;}
		int achievementRelativeExp {get;}
		float achievementRelativeExpRate {get;}

		int achievementLevel {get;}
		int maxAchievementLevel {get;}
		bool isMaxAchievementLevel {get;}

		EquipmentItemEquipSlot itemEquipSlot {get;}
		ElixirSlot elixirSlot {get;}

		AvatarTableData avatarTableData {get;}

		AvatarLevelTableData levelTableData {get;} 			// 레벨
		AvatarLevelTableData prevLevelTableData {get;} 		// 레벨

		AvatarAchievementLevelTableData achievementLevelTableData {get;}

		bool ExpUp(double exp);
		bool AchievementExpUp(int exp);

		double GetUIAbilityValue(AbilityType ability_type);
		double GetAbilityValue(AbilityType ability_type);
		double GetBattlePower();
	}
}
