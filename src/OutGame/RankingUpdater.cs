/*
 * Submits the player's scores to three server rankings, but only when they beat the stored entry.
 * Type1 uses total experience, Type2 uses battle power, and Type3 uses the last cleared infinity
 * dungeon together with its play time. Init checks all three against current values once, then
 * subscribes to experience and battle-power changes for later checks. Each Update method skips the
 * request while the account has no user name. The IsValid and Update methods are public, so a
 * caller can check before sending, as Init does.
 */
using UnityEngine;
using Utility;
using Common;
using Network = Common.NetworkAgent;

namespace OutGame
{
	public class RankingUpdater : MonoObject
	{
		private bool is_inited_;

		public static RankingUpdater instance;

		/*====================================================================*/
		/* プロパティメソッド
		/*====================================================================*/

		/* 初期化済みか取得 */
		public bool isInited { get { return is_inited_; } }

		/*====================================================================*/
		/* パブリックメソッド
		/*====================================================================*/

		/* 初期化 */
		public void Init()
		{
			is_inited_ = true;

			AccountInfo<AvatarInfoManager>.instance.onAvatarGainExp				+= OnAvatarGainExpReceive;
			AccountInfo<AvatarInfoManager>.instance.onAvatarChangeBattlePower	+= OnAvatarChangeBattlePowerReceive;

			AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			DungeonInfo dungeon_info = AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.lastClearDungeonInfo;

			// アバターのレベルランキングの確認
			if (IsValidUpdateLevel(avatar_info.absoluteExp))
			{
				UpdateLevelRanking(avatar_info.absoluteExp);
			}

			// アバターの戦闘力ランキングの確認
			if (IsValidUpdateBattlePower((int)avatar_info.GetBattlePower()))
			{
				// Battle power is truncated to int both for the check and for the submission.
				UpdateBattlePowerRanking((int)avatar_info.GetBattlePower());
			}

			// Without a cleared infinity dungeon there is nothing to rank, so that check is
			// skipped.
			if (dungeon_info != null)
			{
				// インフィニティダンジョンのランキングの確認
				if (IsValidUpdateInfinityDungeon(dungeon_info.dungeonID, (int)dungeon_info.GetTotalPlayTime().TotalSeconds))
				{
					UpdateInfinityDungeonRanking(dungeon_info.dungeonID, (int)dungeon_info.GetTotalPlayTime().TotalSeconds);
				}
			}
		}

		/* 終了化 */
		public void UnInit()
		{
			AccountInfo<AvatarInfoManager>.instance.onAvatarGainExp				-= OnAvatarGainExpReceive;
			AccountInfo<AvatarInfoManager>.instance.onAvatarChangeBattlePower	-= OnAvatarChangeBattlePowerReceive;

			is_inited_ = false;
		}

		/* アバターのレベルランキングの更新の有効性を返す */
		public bool IsValidUpdateLevel(double exp)
		{
			// Zero or negative experience is never submitted. With no stored ranking any positive
			// value passes; otherwise it must be strictly higher than the stored score.
			if (0.0 >= exp)
			{
				return false;
			}

			RankingInfo info = AccountInfo<RankingInfoManager>.instance.GetRankingInfoByType(RankingType.Type1);

			if (info != null)
			{
				if (info.score >= exp)
				{
					return false;
				}
			}

			return true;
		}

		/* アバターの戦闘力ランキングの更新の有効性を返す */
		public bool IsValidUpdateBattlePower(int battle_power)
		{
			// Same rule as the level check: positive and strictly above the stored score.
			if (0 >= battle_power)
			{
				return false;
			}

			RankingInfo info = AccountInfo<RankingInfoManager>.instance.GetRankingInfoByType(RankingType.Type2);

			if (info != null)
			{
				if (info.score >= battle_power)
				{
					return false;
				}
			}

			return true;
		}

		/* インフィニティダンジョンのランキングの更新の有効性を返す */
		public bool IsValidUpdateInfinityDungeon(int dungeon_id, int clear_time)
		{
			if (0 >= dungeon_id || 0 >= clear_time)
			{
				return false;
			}

			RankingInfo info = AccountInfo<RankingInfoManager>.instance.GetRankingInfoByType(RankingType.Type3);

			if (info != null)
			{
				// Decodes the score packed by UpdateInfinityDungeonRanking; the int cast applies
				// to score before the integer division. For example, 129655 gives dungeon 12 and
				// clear time 10000 - 9655 = 345.
				int info_dungeon_id = (int)info.score / 10000;
				int info_clear_time = 10000 - ((int)info.score % 10000);

				// レベルが同じならタイムアタック（タイムが短い方が上位）
				if (info_dungeon_id == dungeon_id && info_clear_time <= clear_time)
				{
					// Rejected only for the same dungeon with an equal or faster stored time; any
					// other dungeon id, higher or lower, falls through to true.
					return false;
				}
			}

			return true;
		}

		/* アバターのレベルランキングの更新 */
		public void UpdateLevelRanking(double exp)
		{
			if (string.IsNullOrEmpty(AccountInfoManager.instance.userName)) // ユーザー登録前
			{
				return;
			}

			// The acknowledgement is ignored; nothing is done with the reply here.
			Network.instance.SendUpdateRankingScoreReq(
				RankingType.Type1,
				exp,
				(Net.Packets.UpdateRankingScoreAck ack) =>
				{
				});
		}

		/* アバターの戦闘力ランキングの更新 */
		public void UpdateBattlePowerRanking(int battle_power)
		{
			if (string.IsNullOrEmpty(AccountInfoManager.instance.userName)) // ユーザー登録前
			{
				return;
			}

			Network.instance.SendUpdateRankingScoreReq(
				RankingType.Type2,
				battle_power,
				(Net.Packets.UpdateRankingScoreAck ack) =>
				{
				});
		}

		/* インフィニティダンジョンのランキングの更新 */
		public void UpdateInfinityDungeonRanking(int dungeon_id, int clear_time)
		{
			if (string.IsNullOrEmpty(AccountInfoManager.instance.userName)) // ユーザー登録前
			{
				return;
			}

			// Packs dungeon and time into one score as dungeon_id * 10000 + (10000 - clear_time).
			// A deeper dungeon then ranks higher, and a shorter time ranks higher within a
			// dungeon; dungeon 12 cleared in 345 s sends 129655. The packing holds only for clear
			// times from 1 to 9999.
			Network.instance.SendUpdateRankingScoreReq(
				RankingType.Type3,
				dungeon_id * 10000 + (10000 - clear_time),
				(Net.Packets.UpdateRankingScoreAck ack) =>
				{
				});
		}

		/*====================================================================*/
		/* コールバックメソッド
		/*====================================================================*/

		/* アバターの経験値上昇の受信 */
		private void OnAvatarGainExpReceive(AvatarInfo info, double exp)
		{
			// アバターのレベルランキングの確認
			if (IsValidUpdateLevel(info.absoluteExp))
			{
				// Uses the avatar's absolute experience, not the gained amount passed in.
				UpdateLevelRanking(info.absoluteExp);
			}
		}

		/* アバターの戦闘力上昇の受信 */
		private void OnAvatarChangeBattlePowerReceive(AvatarInfo info, double prev_battle_power)
		{
			// アバターの戦闘力ランキングの確認
			if (IsValidUpdateBattlePower((int)info.GetBattlePower()))
			{
				// Same truncation and threshold as the startup check in Init.
				UpdateBattlePowerRanking((int)info.GetBattlePower());
			}
		}

		/* 生成時 */
		private void Awake()
		{
			instance = this;
		}
	}
}
