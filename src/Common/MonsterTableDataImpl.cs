/*
 * Loads monster definitions from XML rows into MonsterTableDataImpl records, indexed both by
 * position and by monster id. GameTable calls ParseItem once per row. Each call reads the
 * identity, type, display-name key, asset paths, a level-table id and one value per ability type,
 * then registers the record. Each record resolves its display name through StringTable on every
 * read. It loads its actor and controller GameObjects from the asset data singletons on first
 * access and caches them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common {
	public class MonsterTableDataImpl : MonsterTableData {
		private int monster_id_ = default;
		/// <summary>
		/// Set from the level_table_id attribute.
		/// </summary>
		private int level_data_id_ = default;
		private MonsterType monster_type_ = MonsterType.Unknown;
		/// <summary>
		/// Holds the string-table key, not the displayed text; the name getter translates it.
		/// </summary>
		private string name_ = string.Empty;
		private string actor_path_ = string.Empty;
		private string controller_path_ = string.Empty;
		/// <summary>
		/// Filled lazily by the actorObject and actorControllerObject getters.
		/// </summary>
		private GameObject actor_object_ = null;
		private GameObject controller_object_ = null;
		private List<AbilityData> ability_data_list_ = new List<AbilityData>();
		private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();

		public int monsterID {
			get {
				return this.monster_id_;
			}
			set {
				this.monster_id_ = value;
			}
		}

		public MonsterType monsterType {
			get {
				return this.monster_type_;
			}
			set {
				this.monster_type_ = value;
			}
		}

		public int levelDataID {
			get {
				return this.level_data_id_;
			}
			set {
				this.level_data_id_ = value;
			}
		}

		/// <summary>
		/// The setter stores the key, turning null into an empty string. The getter looks the key
		/// up through StringTable.Get on every read, so the text follows the current table.
		/// </summary>
		public string name {
			get {
				return StringTable.Get( this.name_ );
			}
			set {
				this.name_ = ( value ?? string.Empty );
			}
		}

		public string actorPath {
			get {
				return this.actor_path_;
			}
			set {
				this.actor_path_ = ( value ?? string.Empty );
			}
		}

		public string controllerPath {
			get {
				return this.controller_path_;
			}
			set {
				this.controller_path_ = ( value ?? string.Empty );
			}
		}

		/// <summary>
		/// Loads by actor_path_ on first use and caches the result. The check uses
		/// UnityEngine.Object's == operator, so a destroyed object also counts as null and is
		/// loaded again. A lookup that returns null is retried on each read.
		/// </summary>
		public GameObject actorObject {
			get {
				if ( null == this.actor_object_ ) {
					this.actor_object_	= GameAssetData<ActorObjectAssetData>.instance.GetActorObjectByPath( this.actor_path_ );
				}
				return this.actor_object_;
			}
		}
		
		/// <summary>
		/// Uses the same lazy load and cache as actorObject, with controller_path_ and the
		/// controller asset data.
		/// </summary>
		public GameObject actorControllerObject {
			get {
				if ( null == this.controller_object_ ) {
					this.controller_object_ = GameAssetData<ActorControllerObjectAssetData>.instance.GetActorControllerObjectByPath( this.controller_path_ );
				}
				return this.controller_object_;
			}
		}

		public int GetCountOfAbilityData() {
			return this.ability_data_list_.Count;
		}

		/// <summary>
		/// Returns AbilityData.Empty for an index at or past the count.
		/// </summary>
		public AbilityData GetAbilityDataByIndex( int index ) {
			if ( index < this.ability_data_list_.Count )
			{
				return this.ability_data_list_[ index ];
			}
			return AbilityData.Empty;
		}
		
		public AbilityData GetAbilityDataByAbilityType( AbilityType ability_type ) {
			AbilityData data = AbilityData.Empty;
			if ( this.ability_data_dict_.TryGetValue( ability_type, out data ) ) {
				return data;
			}
			return AbilityData.Empty;
		}

		/// <summary>
		/// Clears both collections and adds one dictionary entry per distinct ability type, copying
		/// the first occurrence's type and value. It then appends the whole input to the list, so
		/// earlier values are discarded.
		/// </summary>
		public void SetAbilityValueList( List<AbilityData> data_list ) {
			this.ability_data_list_.Clear();
			this.ability_data_dict_.Clear();
			foreach (AbilityData data in data_list) {
				AbilityData ability_data = AbilityData.Empty;
				if ( !this.ability_data_dict_.TryGetValue( data.abilityType, out ability_data ) ) {
					ability_data = new AbilityData();
					ability_data.abilityType = data.abilityType;
					ability_data.value = data.value;
					this.ability_data_dict_.Add( ability_data.abilityType, ability_data );					
				}
				ability_data.value += data.value;
			}
			this.ability_data_list_.AddRange( data_list );
		}
	}
	
	/// <summary>
	/// Monster table registered for GameTableType.Monster.
	/// </summary>
	public class MonsterTableDataManagerImpl : GameTable<MonsterTableDataManager>, MonsterTableDataManager {
		private List<MonsterTableDataImpl> data_list_ = new List<MonsterTableDataImpl>();
		private Dictionary<int, MonsterTableDataImpl> data_dict_ = new Dictionary<int, MonsterTableDataImpl>();

		public override GameTableType[] types {
			get {
				return new GameTableType[] {
					GameTableType.Monster
				};
			}
		}
		
		public int GetCountOfMonsterTableData() {
			return this.data_list_.Count;
		}
		
		public MonsterTableData GetMonsterTableDataByIndex( int index ) {
			if ( index < this.data_list_.Count ) {
				return this.data_list_[ index ];
			}
			return null;
		}
		
		public MonsterTableData GetMonsterTableDataByID( int id ) {
			MonsterTableDataImpl monster_data = null;
			if ( this.data_dict_.TryGetValue( id, out monster_data ) ) {
				return monster_data;
			}
			return null;
		}

		/// <summary>
		/// Ability attributes are named after AbilityType members and are read for every value
		/// below AbilityType.Count.
		/// </summary>
		public override void ParseItem( int index, System.Xml.XmlReader reader ) {
			string monster_id_string = reader.GetAttribute("monster_id");
			string type_string = reader.GetAttribute("monster_type");
			string name_string = reader.GetAttribute("name");
			string actor_path_string = reader.GetAttribute("actor_path");
			string controller_path_string = reader.GetAttribute("controller_path");
			string level_id_string = reader.GetAttribute("level_table_id");
			List<AbilityData> data_list = new List<AbilityData>();
			for ( int i = 0; i < (int)AbilityType.Count; ++i ) {
				string data_string = reader.GetAttribute( ((AbilityType)i).ToString() );
				data_list.Add( new AbilityData( (AbilityType)i, data_string.ToDouble() ) );
			}
			
			MonsterTableDataImpl monster_data = new MonsterTableDataImpl();
			monster_data.monsterID = monster_id_string.ToInt();
			monster_data.monsterType = type_string.ToMonsterType();
			monster_data.name = name_string;
            monster_data.actorPath = actor_path_string;
            monster_data.controllerPath = controller_path_string;
			monster_data.levelDataID = level_id_string.ToInt();
			monster_data.SetAbilityValueList( data_list );
			
			// Dictionary.Add throws on a repeated monster_id. Because it runs before the list add,
			// the duplicate row is left out of both collections.
			this.data_dict_.Add( monster_data.monsterID, monster_data );
			this.data_list_.Add( monster_data );
		}
	}
}
