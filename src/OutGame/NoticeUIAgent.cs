/*
 * Turns account events into on-screen notices. Init subscribes to avatar, quest and ranking
 * events. Level-ups, achievement level-ups and quest completions show their UI at once.
 * Battle-power and ranking changes are instead queued as reusable notice objects, and Update shows
 * those one at a time, waiting while any is showing. Init and UnInit must be called in pairs,
 * since each Init adds another handler to every event.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;
using OutGame.UI;
using System.Collections.Generic;
using System;

namespace OutGame
{
	public class NoticeUIAgent : MonoObject
	{
		/// <summary>
		/// One long-lived notice per kind; later events feed new data into the same object instead
		/// of queueing another.
		/// </summary>
		private RankingNoticeSystem ranking_notice_ = new RankingNoticeSystem();
		private BattlePowerNoticeSystem battlepower_notice_ = new BattlePowerNoticeSystem();
		/// <summary>
		/// Pending notices in arrival order; holds each notice object at most once.
		/// </summary>
		private List<NoticeSystem> notice_list_ = new List<NoticeSystem>();
		private bool is_inited_;

		public static NoticeUIAgent instance;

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
			AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp				+= OnAvatarLevelUp;
			AccountInfo<AvatarInfoManager>.instance.onAvatarAchievementLevelUp += OnAvatarAchievementLevelUp;
			AccountInfo<AvatarInfoManager>.instance.onAvatarChangeBattlePower	+= OnAvatarChangeBattlePower;
			AccountInfo<QuestInfoManager>.instance.onCompleteQuest				+= OnCompleteQuest;
			AccountInfo<RankingInfoManager>.instance.onChangeRanking			+= OnChangeRanking;

			is_inited_ = true;
		}

		/* 終了化 */
		public void UnInit()
		{
			AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp				-= OnAvatarLevelUp;
			AccountInfo<AvatarInfoManager>.instance.onAvatarAchievementLevelUp	-= OnAvatarAchievementLevelUp;
			AccountInfo<AvatarInfoManager>.instance.onAvatarChangeBattlePower	-= OnAvatarChangeBattlePower;
			AccountInfo<QuestInfoManager>.instance.onCompleteQuest				-= OnCompleteQuest;
			AccountInfo<RankingInfoManager>.instance.onChangeRanking			-= OnChangeRanking;

			is_inited_ = false;
		}

		/*====================================================================*/
		/* コールバックメソッド                                               */
		/*====================================================================*/

		/* アバターのレベルアップ受信 */
		private void OnAvatarLevelUp(AvatarInfo info, int prev_level)
		{
			AvatarLevelUpNoticeUI.instance.Show(info.level);
		}

		/* アバターの達成度レベルアップ受信 */
		private void OnAvatarAchievementLevelUp(AvatarInfo info, int prev_level)
		{
			// Reads the level from the selected avatar rather than from info.
			AchievementLevelUpNoticeUI.instance.Show(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.achievementLevel);
		}

		/* アバターの戦闘力上昇の受信 */
		private void OnAvatarChangeBattlePower(AvatarInfo info, double prev_battle_power)
		{
			this.battlepower_notice_.SetNoticeData(prev_battle_power, info.GetBattlePower());
			// The Contains check keeps a second change, arriving before the first is shown, from
			// queueing a duplicate; the notice already in the list carries the newer data.
			if (!this.notice_list_.Contains(this.battlepower_notice_))
			{
				this.notice_list_.Add(this.battlepower_notice_);
			}
		}

		/* クエストの完了受信 */
		private void OnCompleteQuest(QuestInfoGroup group, QuestInfo info)
		{
			CompleteQuestNoticeUI.instance.Show(info);
		}

		/* ランキング変動受信 */
		private void OnChangeRanking(RankingInfo info)
		{
			this.ranking_notice_.SetNoticeData(info);
			if (!this.notice_list_.Contains(this.ranking_notice_))
			{
				this.notice_list_.Add(this.ranking_notice_);
			}
		}

		/* 毎フレーム */
		private void Update()
		{
			// Drops notices that report being empty, so a finished notice leaves the queue before
			// the next one is picked.
			this.notice_list_.RemoveAll((NoticeSystem v) => { return v.isEmpty; });

			// While any queued notice is on screen nothing new is started, which serializes the
			// notices.
			if (this.notice_list_.Exists((NoticeSystem v) => { return v.isShowing; }))
			{
				return;
			}

			// Shows only the first remaining notice and returns. For example, with ranking then
			// battle power queued, ranking is shown now and battle power on a later frame, once
			// ranking has emptied.
			foreach (NoticeSystem notice in this.notice_list_)
			{
				notice.ShowUI();
				return;
			}
		}

		/* 生成時 */
		private void Awake()
		{
			// The most recently awoken instance becomes the shared one.
			instance = this;
		}
	}
}
