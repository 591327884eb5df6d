namespace Common
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;    

    #endregion

    /// <summary>
    /// Avatar 캐릭터 테이블 데이터 구현
    /// </summary>
    public class AvatarTableDataImpl : AvatarTableData
    {
        /// <summary>
        /// 아바타 ID 변수
        /// </summary>
        private int avatar_id_;

        /// <summary>
        /// 이름 변수
        /// </summary>
        private string name_ = string.Empty;

        /// <summary>
        /// 설명 변수
        /// </summary>
        private string description_ = string.Empty;

        /// <summary>
        /// 액터 경로 변수
        /// </summary>
        private string actor_path_ = string.Empty;

        /// <summary>
        /// 액터 객체 변수
        /// </summary>
        private GameObject actor_object_ = null;

        /// <summary>
        /// 제어기 경로 변수
        /// </summary>
        private string controller_path_ = string.Empty;
        
        /// <summary>
        /// 제어기 객체 변수
        /// </summary>
        private GameObject controller_object_ = null;

        /// <summary>
        /// 성격 리스트 변수
        /// </summary>
        private List< AbilityData > ability_data_list_ = new List< AbilityData >();

        /// <summary>
        /// 성격 딕션너리 변수
        /// </summary>
        private Dictionary< AbilityType, AbilityData > ability_data_dict_ = new Dictionary< AbilityType, AbilityData >();

        /// <summary>
        /// 부품 모델 경로 딕션너리 변수
        /// </summary>
        private Dictionary< EquipmentItemType, string > part_model_path_dict_ = new Dictionary< EquipmentItemType, string >();

        /// <summary>
        /// 생성자
        /// </summary>
        public AvatarTableDataImpl()
        {
        }

        /// <summary>
        /// 상점 아이템 ID 프로퍼티
        /// </summary>
        public int avatarID
        {
            get { return avatar_id_; }
            set { avatar_id_ = value; }
        }

        /// <summary>
        /// 이름 프로퍼티
        /// </summary>
        public string name
        {
            // The stored text is a StringTable key, and the localized string is looked up on every
            // read.
            get { return StringTable.Get(name_); }
            // A null value is stored as empty, so the getter never passes null to StringTable.
            set { name_ = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// 설명 프로퍼티
        /// </summary>
        public string description
        {
            get { return StringTable.Get(description_); }
            set { description_ = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// 액터 경로 프로퍼티
        /// </summary>
        public string actorPath
        {
            get { return actor_path_; }
            set { actor_path_ = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// 액터 객체 프로퍼티
        /// </summary>
        public GameObject actorObject
        {
            get
            {
                // Unity's == treats a destroyed object as null, so an actor that is destroyed or
                // not yet loaded is fetched again by path. A null result is not cached and is
                // tried again on the next read.
                if (null == actor_object_) {
                    actor_object_ = GameAssetData<ActorObjectAssetData>.instance.GetActorObjectByPath(actor_path_);
                }
                return actor_object_;
            }
        }

        /// <summary>
        /// 제어기 경로 프로퍼티
        /// </summary>
        public string controllerPath
        {            
            get { return controller_path_; }
            set { controller_path_ = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// 제어기 객체 프로퍼티
        /// </summary>
        public GameObject actorControllerObject
        {            
            get
            {
                // Same lazy load as actorObject, using the controller path.
                if (null == controller_object_) {
                    controller_object_ = GameAssetData<ActorControllerObjectAssetData>.instance.GetActorControllerObjectByPath(controller_path_);
                }
                return controller_object_;
            }
        }

        /// <summary>
        /// 성격 데이터 개수 얻기
        /// </summary>
        public int GetCountOfAbilityData()
        {
            return ability_data_list_.Count;
        }

        /// <summary>
        /// 성격 데이터 얻기
        /// </summary>
        public AbilityData GetAbilityDataByIndex(int index)
        {
            if (index < ability_data_list_.Count) {
                return ability_data_list_[ index ];
            }
            // An index past the end gives AbilityData.Empty instead of throwing.
            return AbilityData.Empty;
        }

        /// <summary>
        /// 성격 데이터 얻기
        /// </summary>
        public AbilityData GetAbilityDataByAbilityType(AbilityType ability_type)
        {
            var value = AbilityData.Empty;
            if (ability_data_dict_.TryGetValue(ability_type, out value)) {
                return value;
            }
            // Types with no entry give AbilityData.Empty.
            return AbilityData.Empty;
        }

        /// <summary>
        /// 장비 종류로 부품 모델 경로 얻기
        /// </summary>
        public string GetPartModelPathByEquipmentItemType(EquipmentItemType type)
        {
            var value = string.Empty;
            if (part_model_path_dict_.TryGetValue(type, out value)) {
                return value;
            }
            // Types with no entry give an empty path.
            return string.Empty;
        }

        /// <summary>
        /// 성격 데이터 리스트 설정하기
        /// </summary>
        public void SetAbilityDataList(List< AbilityData > data_list)
        {
            // Both collections are rebuilt from scratch, so a second call replaces the earlier
            // data.
            ability_data_list_.Clear();
            ability_data_dict_.Clear();

            foreach (var item in data_list) {
                var data = AbilityData.Empty;
                // Repeated ability types share one dictionary entry, while the list below keeps
                // every item as given.
                if (!ability_data_dict_.TryGetValue(item.abilityType, out data)) {
                    data = new AbilityData();
                    data.abilityType = item.abilityType;
                    data.value = item.value;
                    ability_data_dict_.Add(data.abilityType, data);
                }
                data.value += item.value;
            }

            // The list keeps the caller's items in their order, so index lookups follow the input
            // order.
            ability_data_list_.AddRange(data_list);
        }

        /// <summary>
        /// 부품 모델 경로 데이터 리스트 설정하기
        /// </summary>
        public void SetPartModelPathDataList(List< Utility.Tuple< EquipmentItemType, string > > data_list)
        {
            // Previous paths are dropped before the new list is applied, so a second call replaces
            // the earlier data.
            part_model_path_dict_.Clear();

            foreach (var item in data_list) {
                // Dictionary.Add throws if the list repeats an equipment type.
                part_model_path_dict_.Add(item.Item1, item.Item2);
            }
        }
    }

}
