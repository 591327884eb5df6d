/*
 * Keeps the account's dungeon progress as five fixed groups (normal, elite, daily, infinity,
 * tutorial) plus a selected dungeon type. Init, UnInit, MoveFrame and DefaultSetting pass the same
 * call to each group, always in the same order. The selected-type helpers and SelectDungeonType
 * all look up their group through GetDungeonInfoGroupByType. Saving writes each group's JSON under
 * its own key. Loading restores each group on its own and falls back to that group's defaults when
 * its key is missing or its load fails. The selected type is not written to the JSON; only
 * DefaultSetting gives it a starting value (Daily).
 */
using UnityEngine;

namespace Common
{
	public class DungeonInfoManagerImpl : AccountInfo<DungeonInfoManager>, DungeonInfoManager
	{
		public override AccountType accountType { get { return AccountType.Dungeon; } }

		/// <summary>
		/// Holds the enum's default value until DefaultSetting, SelectDungeonType or the setter
		/// changes it. The setter accepts any value, while SelectDungeonType rejects types that
		/// have no group.
		/// </summary>
		private DungeonType selected_dungeon_type_;
		public DungeonType selectedDungeonType { get { return selected_dungeon_type_; } set { selected_dungeon_type_ = value; } }

		private NormalDungeonInfoGroupImpl normal_dungeon_info_group_ = new NormalDungeonInfoGroupImpl ();
		public NormalDungeonInfoGroup normalDungeonInfoGroup { get { return normal_dungeon_info_group_; } }
		
		private EliteDungeonInfoGroupImpl elite_dungeon_info_group_ = new EliteDungeonInfoGroupImpl ();
		public EliteDungeonInfoGroup eliteDungeonInfoGroup { get { return elite_dungeon_info_group_; } }

		private DailyDungeonInfoGroupImpl daily_dungeon_info_group_ = new DailyDungeonInfoGroupImpl ();
		public DailyDungeonInfoGroup dailyDungeonInfoGroup { get { return daily_dungeon_info_group_; } }

		private InfinityDungeonInfoGroupImpl infinity_dungeon_info_group_ = new InfinityDungeonInfoGroupImpl ();
		public InfinityDungeonInfoGroup infinityDungeonInfoGroup { get { return infinity_dungeon_info_group_; } }

		private TutorialDungeonInfoGroupImpl tutorial_dungeon_info_group_ = new TutorialDungeonInfoGroupImpl ();
		public TutorialDungeonInfoGroup tutorialDungeonInfoGroup { get { return tutorial_dungeon_info_group_; } }

		public override void Init ()
		{
			normal_dungeon_info_group_.Init ();
			elite_dungeon_info_group_.Init ();
			daily_dungeon_info_group_.Init ();
			infinity_dungeon_info_group_.Init ();
			tutorial_dungeon_info_group_.Init ();
		}

		public override void UnInit ()
		{
			normal_dungeon_info_group_.UnInit ();
			elite_dungeon_info_group_.UnInit ();
			daily_dungeon_info_group_.UnInit ();
			infinity_dungeon_info_group_.UnInit ();
			tutorial_dungeon_info_group_.UnInit ();
		}

		public override void MoveFrame ()
		{
			normal_dungeon_info_group_.MoveFrame ();
			elite_dungeon_info_group_.MoveFrame ();
			daily_dungeon_info_group_.MoveFrame ();
			infinity_dungeon_info_group_.MoveFrame ();
			tutorial_dungeon_info_group_.MoveFrame ();
		}

		/// <summary>
		/// The five group fields are created inline and never reassigned here, so the five known
		/// types always resolve to a group. Any other value falls through to null, which the
		/// callers below treat as "no such group".
		/// </summary>
		public DungeonInfoGroup GetDungeonInfoGroupByType (DungeonType dungeon_type)
		{
			switch (dungeon_type) {
			case DungeonType.Normal:
				return normal_dungeon_info_group_;
			case DungeonType.Elite:
				return elite_dungeon_info_group_;
			case DungeonType.Daily:
				return daily_dungeon_info_group_;
			case DungeonType.Infinity:
				return infinity_dungeon_info_group_;
			case DungeonType.Tutorial:
				return tutorial_dungeon_info_group_;
			}
			return null;
		}

		/// <summary>
		/// The as cast returns null both for an unknown type and when the group does not implement
		/// T. For example, asking for EliteDungeonInfoGroup with DungeonType.Daily returns null.
		/// </summary>
		public T GetDungeonInfoGroupByType<T> (DungeonType dungeon_type) where T : class
		{
			return GetDungeonInfoGroupByType(dungeon_type) as T;
		}

		public DungeonInfoGroup GetDungeonInfoGroupBySelectedType ()
		{
			return GetDungeonInfoGroupByType (selected_dungeon_type_);
		}

		public DungeonInfo GetSelectedDungeonInfo (DungeonType dungeon_type)
		{
			DungeonInfoGroup info_group = GetDungeonInfoGroupByType (dungeon_type);
			if (info_group == null) {
				return null;
			}

			return info_group.selectedDungeonInfo;
		}

		public T GetSelectedDungeonInfo<T> (DungeonType dungeon_type) where T : class
		{
			return GetSelectedDungeonInfo(dungeon_type) as T;
		}

		public DungeonInfo GetSelectedDungeonInfoBySelectedType ()
		{
			return GetSelectedDungeonInfo (selected_dungeon_type_);
		}

		/// <summary>
		/// Asks the selected group for the entry that follows its selected dungeon, using that
		/// dungeon's ID. Returns null when the selected type has no group.
		/// </summary>
		public DungeonInfo GetNextDungeonInfoBySelectedDungeon ()
		{
			DungeonInfoGroup info_group = GetDungeonInfoGroupByType (selected_dungeon_type_);
			if (info_group == null) {
				return null;
			}

			return info_group.GetNextDungeonInfoByID (info_group.selectedDungeonInfo.dungeonID);
		}

		/// <summary>
		/// Changes the selection only when a group exists, so a value outside the five types
		/// returns false and keeps the previous type.
		/// </summary>
		public bool SelectDungeonType (DungeonType dungeon_type)
		{
			DungeonInfoGroup info_group = GetDungeonInfoGroupByType (dungeon_type);
			if (info_group == null) {
				return false;
			}

			selected_dungeon_type_ = dungeon_type;
			return true;
		}

		public override LitJson.JsonData SaveToJsonData ()
		{
			LitJson.JsonData jdata = new LitJson.JsonData ();

			jdata ["normal_dungeon"] = normal_dungeon_info_group_.SaveToJsonData ();
			jdata ["elite_dungeon"] = elite_dungeon_info_group_.SaveToJsonData ();
			jdata ["daily_dungeon"] = daily_dungeon_info_group_.SaveToJsonData ();
			jdata ["infinity_dungeon"] = infinity_dungeon_info_group_.SaveToJsonData ();
			jdata ["tutorial_dungeon"] = tutorial_dungeon_info_group_.SaveToJsonData ();

			return jdata;
		}

		/// <summary>
		/// A null input is the only case that returns false. The || short-circuits, so a group's
		/// LoadFromJsonData is never called when its key is absent. Because each group is handled
		/// on its own, a bad elite block resets only the elite group and the others keep their
		/// loaded state.
		/// </summary>
		public override bool LoadFromJsonData (LitJson.JsonData jdata)
		{
			if (jdata == null) {
				return false;
			}

			if (!jdata.ContainsKey ("normal_dungeon") || !normal_dungeon_info_group_.LoadFromJsonData (jdata ["normal_dungeon"])) {
				normal_dungeon_info_group_.DefaultSetting ();
			}

			if (!jdata.ContainsKey ("elite_dungeon") || !elite_dungeon_info_group_.LoadFromJsonData (jdata ["elite_dungeon"])) {
				elite_dungeon_info_group_.DefaultSetting ();
			}

			if (!jdata.ContainsKey ("daily_dungeon") || !daily_dungeon_info_group_.LoadFromJsonData (jdata ["daily_dungeon"])) {
				daily_dungeon_info_group_.DefaultSetting ();
			}

			if (!jdata.ContainsKey ("infinity_dungeon") || !infinity_dungeon_info_group_.LoadFromJsonData (jdata ["infinity_dungeon"])) {
				infinity_dungeon_info_group_.DefaultSetting ();
			}

			if (!jdata.ContainsKey ("tutorial_dungeon") || !tutorial_dungeon_info_group_.LoadFromJsonData (jdata ["tutorial_dungeon"])) {
				tutorial_dungeon_info_group_.DefaultSetting ();
			}

			return true;
		}

		/// <summary>
		/// Resets every group first, then selects Daily.
		/// </summary>
		public override void DefaultSetting ()
		{
			normal_dungeon_info_group_.DefaultSetting ();

			elite_dungeon_info_group_.DefaultSetting ();

			daily_dungeon_info_group_.DefaultSetting ();

			infinity_dungeon_info_group_.DefaultSetting ();

			tutorial_dungeon_info_group_.DefaultSetting ();

			selected_dungeon_type_ = DungeonType.Daily;
		}
	}
}
