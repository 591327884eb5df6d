/*
 * Static avatar definition: name, description, two asset paths next to their GameObject
 * references, base ability data and a part model path for each equipment type.
 */
using UnityEngine;

namespace Common {
	public interface AvatarTableData {
		int avatarID {get;}
		string name {get;}
		string description {get;}

		string actorPath {get;}
		string controllerPath {get;}

		GameObject actorObject {get;}
		GameObject actorControllerObject {get;}

		int GetCountOfAbilityData();
		AbilityData GetAbilityDataByIndex(int index);
		AbilityData GetAbilityDataByAbilityType(AbilityType ability_type);

		string GetPartModelPathByEquipmentItemType(EquipmentItemType type);
	}
}
