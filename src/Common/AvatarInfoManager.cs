/*
 * Avatar collection contract: one selected avatar, lookup by index or unique ID, creation from a
 * table avatar ID, removal by unique ID, exp gain, and four change events.
 */
namespace Common {	
	public interface AvatarInfoManager {
		event AvatarInfoManagerImpl.OnAvatarGainExp onAvatarGainExp;
		event AvatarInfoManagerImpl.OnAvatarLevelUp onAvatarLevelUp;
		event AvatarInfoManagerImpl.OnAvatarAchievementLevelUp onAvatarAchievementLevelUp;
		event AvatarInfoManagerImpl.OnAvatarChangeBattlePower onAvatarChangeBattlePower;

		AvatarInfo selectedAvatarInfo {get;}

		bool SelectAvatarInfo(int unique_id);

		int GetCountOfAvatarInfo();

		AvatarInfo GetAvatarInfoByIndex(int index);
		AvatarInfo GetAvatarInfoByUniqueID(int unique_id);

		/// <summary>
		/// Level exp gain returns a RewardInfo, while achievement exp gain returns only a bool.
		/// </summary>
		RewardInfo ExpUpByUID(int unique_id, double exp);
		RewardInfo ExpUpSelectedAvatar(double exp);
		bool AchievementExpUpSelectedAvatar(int exp);

		AvatarInfo CreateAvatarInfo(int avatar_id);
		void RemoveAvatarInfo(int unique_id);
	}
}
