namespace Common
{
	public partial class ActorPartSystem
	{
		/// <summary>
		/// True when the slot holds a valid equipped item (not just its default part).
		/// </summary>
		public bool IsEquipedSlot(ActorPartSlotType slot_type)
		{
			ActorPartData data = null;
			return part_data_dict_.TryGetValue(slot_type, out data) && !data.isInvalid;
		}
	}
}
