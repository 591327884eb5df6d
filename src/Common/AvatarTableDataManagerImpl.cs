/*
 * Builds avatar records from XML table rows and serves lookups over them. ParseItem turns one
 * element's attributes into an AvatarTableDataImpl and adds it to both a list, kept in read order,
 * and a dictionary keyed by avatar ID. The index and ID getters read those two collections and
 * return null when nothing matches, so they find nothing until rows have been parsed.
 */
namespace Common
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using System.Xml;
    using Debug = UnityEngine.Debug;

    #endregion

    /// <summary>
    /// Avatar 캐릭터 테이블 데이터 관리자 구현
    /// </summary>
    public class AvatarTableDataManagerImpl : GameTable<AvatarTableDataManager>, AvatarTableDataManager
    {
        /// <summary>
        /// 캐릭터 테이블 데이터 리스트
        /// </summary>
        private List<AvatarTableDataImpl> data_list_ = new List<AvatarTableDataImpl>();

        /// <summary>
        /// 캐릭터 테이블 데이터 딕션 너리
        /// </summary>
        private Dictionary<int, AvatarTableDataImpl> data_dict_ = new Dictionary<int, AvatarTableDataImpl>();

        /// <summary>
        /// 생성자
        /// </summary>
        public AvatarTableDataManagerImpl()
        {
        }

        /// <summary>
        /// 게임 테이블 종류 리스트 프로퍼티
        /// </summary>
        public override GameTableType[] types
        {
            // Returns a one-element array holding the enum's default value.
            get { return new GameTableType[ 1 ]; }
        }

        /// <summary>
        /// 아바타 테이블 데이터 개수 얻기
        /// </summary>
        public int GetCountOfAvatarTableData()
        {
            return data_list_.Count;
        }

        /// <summary>
        /// 아바타 테이블 데이터 얻기
        /// </summary>
        public AvatarTableData GetAvatarTableDataByIndex(int index)
        {
            // Positions follow the order in which ParseItem added rows.
            if (index < data_list_.Count) {
                return data_list_[ index ];
            }
            return null;
        }

        /// <summary>
        /// 아바타 테이블 데이터 얻기
        /// </summary>
        public AvatarTableData GetAvatarTableDataByID(int id)
        {
            var value = (AvatarTableDataImpl)null;
            // A missing ID gives null rather than an exception.
            if (data_dict_.TryGetValue(id, out value)) {
                return value;
            }
            return null;
        }

        /// <summary>
        /// 아이템 파싱
        /// </summary>
        public override void ParseItem(int index, XmlReader reader)
        {
            var attr_avatar_id_text = reader.GetAttribute("avatar_id");
            var attr_name_text = reader.GetAttribute("name");
            var attr_description_text = reader.GetAttribute("description");
            var actor_path_text = reader.GetAttribute("actor_path");
            var controller_path_text = reader.GetAttribute("controller_path");

            var ability_data_list = new List<AbilityData>();
            // Reads 39 ability attributes, each named by AbilityType's ToString for values 0 to
            // 38, so the XML attribute names must match those enum names.
            for (int i = 0; i < 39; ++i) {

                var value_text = reader.GetAttribute(((AbilityType)i).ToString());
                ability_data_list.Add(new AbilityData((AbilityType)i, value_text.ToDouble()));
            }

            var equipment_model_path_list = new List<Utility.Tuple<EquipmentItemType, string>>();
            for (int i = 0; i < 8; ++i) {
                // The attribute name is the EquipmentItemType name followed by "_path", all
                // lowercased, covering values 0 to 7.
                var path_text = reader.GetAttribute(string.Format("{0}_path", ((EquipmentItemType)i)).ToLower());
                equipment_model_path_list.Add(new Utility.Tuple<EquipmentItemType, string>((EquipmentItemType)i, path_text));
            }

            var data = new AvatarTableDataImpl();
            data.avatarID = attr_avatar_id_text.ToInt();
            // The setter stores the raw text as a key, and the getter later resolves it through
            // StringTable.Get.
            data.name = attr_name_text;
            data.description = attr_description_text;
            data.actorPath = actor_path_text;
            data.controllerPath = controller_path_text;
            data.SetAbilityDataList(ability_data_list);
            data.SetPartModelPathDataList(equipment_model_path_list);

            // Dictionary.Add throws on a duplicate avatar ID before the list add runs, so that row
            // is not added to either collection.
            data_dict_.Add(data.avatarID, data);
            data_list_.Add(data);
        }
    }

}
