/*
 * Loads quest-group definitions from XML rows into QuestGroupTableDataImpl records, which are
 * plain storage. Each row supplies span settings, start and end quest ids, an unlock item, a
 * progress flag and display strings. The manager keeps every record in a list for index access and
 * in a dictionary keyed by group id. ParseItem fills both for each row as GameTable reads the
 * file, and Init and UnInit only defer to GameTable.
 */
using System.Xml;
using System.Collections.Generic;

namespace Common {
	public class QuestGroupTableDataImpl : QuestGroupTableData {
		private int group_id_ = default;
		private QuestSpanType span_type_ = QuestSpanType.Unknown;
		private int span_value_ = default;
		private int start_quest_id_ = default;
		private int end_quest_id_ = default;
		private int unlock_item_id_ = default;
		/// <summary>
		/// Set from the showable_progress attribute and exposed as isShowPrgoress.
		/// </summary>
		private bool is_show_progress = default;
		/// <summary>
		/// The setters store values as given, so a missing XML attribute leaves null here. name is
		/// returned without any StringTable lookup.
		/// </summary>
		private string name_ = string.Empty;
		private string description_ = string.Empty;
		private string icon_path_ = string.Empty;

		public int groupID {
			get {
				return this.group_id_;
			}
			set {
				this.group_id_ = value;
			}
		}
		
		public QuestSpanType spanType {
			get {
				return this.span_type_;
			}
			set {
				this.span_type_ = value;
			}
		}
		
		public int spanValue {
			get {
				return this.span_value_;
			}
			set {
				this.span_value_ = value;
			}
		}
		
		public int startQuestID {
			get {
				return this.start_quest_id_;
			}
			set {
				this.start_quest_id_ = value;
			}
		}
		
		public int endQuestID {
			get {
				return this.end_quest_id_;
			}
			set {
				this.end_quest_id_ = value;
			}
		}
		
		public int unlockItemID {
			get {
				return this.unlock_item_id_;
			}
			set {
				this.unlock_item_id_ = value;
			}
		}

		public bool isShowPrgoress {
			get {
				return this.is_show_progress;
			}
			set {
				this.is_show_progress = value;
			}
		}

		public string name {
			get {
				return this.name_;
			}
			set {
				this.name_ = value;
			}
		}

		public string description {
			get {
				return this.description_;
			}
			set {
				this.description_ = value;
			}
		}
		
		public string iconPath {
			get {
				return this.icon_path_;
			}
			set {
				this.icon_path_ = value;
			}
		}
	}

	/// <summary>
	/// Quest group table registered for GameTableType.QuestGroup.
	/// </summary>
	public class QuestGroupTableDataManagerImpl : GameTable<QuestGroupTableDataManager>, QuestGroupTableDataManager {
		private List<QuestGroupTableDataImpl> data_list_ = new List<QuestGroupTableDataImpl>();
		private Dictionary<int, QuestGroupTableDataImpl> data_dict_ = new Dictionary<int, QuestGroupTableDataImpl>();

		/// <summary>
		/// A new array is built on each read.
		/// </summary>
		public override GameTableType[] types {
			get {
				return new GameTableType[] {
					GameTableType.QuestGroup
				};
			}

		}

		public override void Init()
		{
			base.Init();

		}

		public override void UnInit()
		{
			base.UnInit();


		}

		public int GetCountOfQuestGroupTableData() {
			return this.data_list_.Count;
		}
		
		/// <summary>
		/// Returns null for an index at or past the count.
		/// </summary>
		public QuestGroupTableData GetQuestGroupTableDataByIndex( int index ) {
			if ( index < this.data_list_.Count ) {
				return this.data_list_[ index ];
			}
			return null;
		}
		
		/// <summary>
		/// Returns null when no row had that quest_group_id.
		/// </summary>
		public QuestGroupTableData GetQuestGroupTableDataByGroupID(int group_id ) {
			QuestGroupTableDataImpl table_data = null;
			if ( this.data_dict_.TryGetValue( group_id, out table_data ) ) {
				return table_data;
			}
			return null;
		}
		
		/// <summary>
		/// Reads one row's attributes by name and converts the numbers, span type and flag with the
		/// string extension methods.
		/// </summary>
		public override void ParseItem(int index, XmlReader reader )
		{
			string group_id_string = reader.GetAttribute("quest_group_id");
			string span_type_string = reader.GetAttribute("span_type");
			string span_string = reader.GetAttribute("span_value");
			string start_id_string = reader.GetAttribute("start_quest_id");
			string end_id_string = reader.GetAttribute("end_quest_id");
			string unlock_item_id_string = reader.GetAttribute("unlock_item_id");
            string show_progress_string = reader.GetAttribute("showable_progress");
            string name_string = reader.GetAttribute("name");
			string efficiency_string = reader.GetAttribute("description");
			string icon_path_string = reader.GetAttribute("icon_path");
			
			QuestGroupTableDataImpl quest_group_data = new QuestGroupTableDataImpl();
			quest_group_data.groupID = group_id_string.ToInt();
			quest_group_data.spanType = span_type_string.ToQuestSpanType();
			quest_group_data.spanValue = span_string.ToInt();
			quest_group_data.startQuestID = start_id_string.ToInt();
			quest_group_data.endQuestID = end_id_string.ToInt();
			quest_group_data.unlockItemID = unlock_item_id_string.ToInt();
            quest_group_data.isShowPrgoress = show_progress_string.ToBool();
			quest_group_data.name = name_string;
			// Filled from the description attribute.
			quest_group_data.description = efficiency_string;
			quest_group_data.iconPath = icon_path_string;

			// The list add comes first, so a repeated quest_group_id leaves the row in the list
			// before Dictionary.Add throws, and the dictionary keeps the first row.
			this.data_list_.Add( quest_group_data );
			this.data_dict_.Add( quest_group_data.groupID, quest_group_data );
		}
	}
}
