/*
 * ActorPartData manages one equipment slot. It creates up to two model objects from the item's
 * table data the first time they are read, records their renderers and original shared materials,
 * and writes shader floats only when a value changes. ActorPartSystem keeps two sets of parts per
 * slot: default parts passed to Init, and equipped parts created on demand. It hides the default
 * models while an item is equipped and shows them again on unequip. Material and property calls go
 * to the equipped part, or to the default part when that slot has no valid item. Init must run
 * before EquipItem, because the parent transforms come from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	[System.Serializable]
	public class ActorPartData
	{
		public ActorPartSlotType slotType
		{
			set { slot_type_ = value; }
			get { return slot_type_; }
		}

		public EquipmentItemInfo itemInfo
		{
			get { return item_info_; }
		}

		/// <summary>
		/// Reading this property has a side effect: on first access it instantiates the item's
		/// model at the origin. Later reads return the same instance until DestroyObject clears it.
		/// </summary>
		public GameObject part1Object
		{
			get
			{
				if(null == part1_object_ && itemInfo != null && null != itemInfo.equipmentItemTableData.modelObject)
				{
					part1_object_ = GameObject.Instantiate(itemInfo.equipmentItemTableData.modelObject, Vector3.zero, Quaternion.identity) as GameObject;
				}

				return part1_object_;
			}
		}

		public GameObject part2Object
		{
			get
			{
				if(null == part2_object_ && itemInfo != null && null != itemInfo.equipmentItemTableData.modelObject2)
				{
					part2_object_ = GameObject.Instantiate(itemInfo.equipmentItemTableData.modelObject2, Vector3.zero, Quaternion.identity) as GameObject;
				}

				return part2_object_;
			}
		}

		public Material defaultPart1Material
		{
			get { return default_part1_material_; }
		}

		public Material defaultPart2Material
		{
			get { return default_part2_material_; }
		}

		/// <summary>
		/// Renderer.material gives a per-renderer material instance, so the SetFloat calls below
		/// change only this part and not the shared asset.
		/// </summary>
		public Material currPart1Material
		{
			get
			{
				if(null != part1_renderer_) return part1_renderer_.material;
				return null;
			}
		}

		public Material currPart2Material
		{
			get
			{
				if(null != part2_renderer_) return part2_renderer_.material;
				return null;
			}
		}

		/// <summary>
		/// item_info_ is not serialized, so default parts set up in the inspector count as invalid
		/// even when they have serialized objects.
		/// </summary>
		public bool isInvalid
		{
			get { return(null == item_info_); }
		}

		/// <summary>
		/// Captures renderers and original materials from whatever objects exist now; for default
		/// parts these are the serialized objects.
		/// </summary>
		public void Init()
		{
			DefaultSetMaterial();
		}

		public void UnInit()
		{
		}

		/// <summary>
		/// Returns false when either side is null, so an empty slot never matches; otherwise items
		/// match by uniqueID.
		/// </summary>
		public bool EqualItemInfo(EquipmentItemInfo info)
		{
			if(null == item_info_ || null == info)
			{
				return false;
			}
			else
			{
				return(item_info_.uniqueID == info.uniqueID);
			}
		}

		/// <summary>
		/// Destroys the old models first. DefaultSetMaterial then reads the part getters, which
		/// instantiate the new item's models at once. With null info no objects are created and the
		/// renderers stay null.
		/// </summary>
		public void ChangeItemInfo(EquipmentItemInfo info)
		{
			if(null != part1_object_ || null != part2_object_)
			{
				DestroyObject();
			}

			item_info_ = info;

			DefaultSetMaterial();
		}

		/// <summary>
		/// Local position, rotation and scale are reset so each model sits at its parent's origin.
		/// A null model2 puts part2 at the scene root.
		/// </summary>
		public void SetParent(Transform model, Transform model2)
		{
			if(null != part1Object)
			{
				part1Object.transform.parent = model;
				part1Object.transform.localPosition = Vector3.zero;
				part1Object.transform.localScale = Vector3.one;
				part1Object.transform.localRotation = Quaternion.identity;
			}

			if(null != part2Object)
			{
				part2Object.transform.parent = model2;
				part2Object.transform.localPosition = Vector3.zero;
				part2Object.transform.localScale = Vector3.one;
				part2Object.transform.localRotation = Quaternion.identity;
			}
		}

		public void SetChildLayerAll(int layer)
		{
			if(null != part1Object)
			{
				part1Object.gameObject.layer = layer;
				part1Object.gameObject.SetChildLayerAll(layer);
			}

			if(null != part2Object)
			{
				part2Object.gameObject.layer = layer;
				part2Object.gameObject.SetChildLayerAll(layer);
			}
		}

		/// <summary>
		/// The cache reset makes the next shadow, dissolve and blend calls write again onto the new
		/// material.
		/// </summary>
		public void ChangeMaterial(Material material)
		{
			ResetCachedValues();

			if(null != part1_renderer_)
			{
				part1_renderer_.sharedMaterial = material;
			}
			if(null != part2_renderer_)
			{
				part2_renderer_.sharedMaterial = material;
			}
		}

		public void ChangeMaterialToDefault()
		{
			ResetCachedValues();

			if(null != part1_renderer_)
			{
				part1_renderer_.sharedMaterial = default_part1_material_;
			}
			if(null != part2_renderer_)
			{
				part2_renderer_.sharedMaterial = default_part2_material_;
			}
		}

		public void SetShadowHeight1(float height) 
		{ 
			if(null == part1_renderer_)
			{
				return;
			}

			// Skips the material write when the value has not changed; the cache is cleared whenever
			// the model or material changes, so the next call always writes.
			if(part1_height_ != height)
			{
				currPart1Material.SetFloat("_ShadowHeight", height);

				part1_height_ = height; 
			}
		}

		/// <summary>
		/// Same cached write as SetShadowHeight1, for the second model's renderer.
		/// </summary>
		public void SetShadowHeight2(float height) 
		{
			if(null == part2_renderer_)
			{
				return;
			}

			if(part2_height_ != height)
			{
				currPart2Material.SetFloat("_ShadowHeight", height);

				part2_height_ = height; 
			}
		}

		/// <summary>
		/// Skips the write when rate equals the cached value; after a reset the cached NaN never
		/// matches, so the write happens.
		/// </summary>
		public void SetDissolveRate1(float rate)
		{
			if(null == part1_renderer_)
			{
				return;
			}

			if(part1_dissolve_rate_ != rate)
			{
				currPart1Material.SetFloat("_DissolveRate", rate);

				part1_dissolve_rate_ = rate; 
			}
		}

		public void SetDissolveRate2(float rate) 
		{
			if(null == part2_renderer_)
			{
				return;
			}

			if(part2_dissolve_rate_ != rate)
			{
				currPart2Material.SetFloat("_DissolveRate", rate);

				part2_dissolve_rate_ = rate; 
			}
		}

		public void SetBlendRate1(float rate)
		{
			if(null == part1_renderer_)
			{
				return;
			}

			if(part1_blend_rate_ != rate)
			{
				currPart1Material.SetFloat("_BlendRate", rate);

				part1_blend_rate_ = rate; 
			}
		}

		public void SetBlendRate2(float rate)
		{
			if(null == part2_renderer_)
			{
				return;
			}

			if(part2_blend_rate_ != rate)
			{
				currPart2Material.SetFloat("_BlendRate", rate);

				part2_blend_rate_ = rate; 
			}
		}

		/// <summary>
		/// Renderer and material references are cleared before destroying, so later setters return
		/// early instead of touching destroyed objects.
		/// </summary>
		public void DestroyObject()
		{
			default_part1_material_ = null;
			default_part2_material_ = null;

			part1_renderer_ = null;
			part2_renderer_ = null;

			if(null != part1_object_)
			{
				GameObject.Destroy(part1_object_);
				part1_object_ = null;
			}

			if(null != part2_object_)
			{
				GameObject.Destroy(part2_object_);
				part2_object_ = null;
			}
		}

		/// <summary>
		/// Each model's root object must carry a Renderer; otherwise reading sharedMaterial throws.
		/// </summary>
		private void DefaultSetMaterial()
		{
			ResetCachedValues();

			if(null != part1Object)
			{
				part1_renderer_ = part1Object.GetComponent<Renderer>();
				default_part1_material_ = part1_renderer_.sharedMaterial;
			}

			if(null != part2Object)
			{
				part2_renderer_ = part2Object.GetComponent<Renderer>();
				default_part2_material_ = part2_renderer_.sharedMaterial;
			}
		}

		/// <summary>
		/// NaN compares unequal to every float, including NaN, so each `!=` check in the setters
		/// passes after this call.
		/// </summary>
		private void ResetCachedValues()
		{
			part1_height_ = float.NaN;
			part2_height_ = float.NaN;
			part1_dissolve_rate_ = float.NaN;
			part2_dissolve_rate_ = float.NaN;
			part1_blend_rate_ = float.NaN;
			part2_blend_rate_ = float.NaN;
		}

		private EquipmentItemInfo item_info_;

		[SerializeField]
		private ActorPartSlotType slot_type_ = ActorPartSlotType.Unknown;

	    /// <summary>
	    /// Serialized so that default parts can point at objects already in the scene rather than
	    /// instantiating them.
	    /// </summary>
	    [SerializeField]
	    private GameObject part1_object_;
	    [SerializeField]
	    private GameObject part2_object_;
		private Renderer part1_renderer_;
		private Renderer part2_renderer_;
		private Material default_part1_material_;
		private Material default_part2_material_;

		private float part1_height_;
		private float part2_height_;
		private float part1_dissolve_rate_;
		private float part2_dissolve_rate_;
		private float part1_blend_rate_;
		private float part2_blend_rate_;
	}

	public partial class ActorPartSystem
	{
		/// <summary>
		/// These values are only stored here; UpdateProperty pushes them to the parts.
		/// </summary>
		public int layer
		{
			set { layer_ = value; }
			get { return layer_; }
		}
		public float height
		{
			set { height_ = value; }
			get { return height_; }
		}
		public float dissolveRate
		{
			set { dissolve_rate_ = value; }
			get { return dissolve_rate_; }
		}
		public float blendRate
		{
			set { blend_rate_ = value; }
			get { return blend_rate_; }
		}

		/// <summary>
		/// Dictionary.Add throws if two default parts share a slot type. EquipItem expects
		/// parent_list to hold the weapon parents at indices 0 and 1, and the parent for other
		/// slots at index 2.
		/// </summary>
		public void Init(List<ActorPartData> default_data_list, List<Transform> parent_list)
		{
			foreach(var data in default_data_list)
			{
				default_part_data_dict_.Add(data.slotType, data);

				data.Init();
			}

			part_parent_list_.AddRange(parent_list);
		}

		/// <summary>
		/// Equipped parts receive ChangeItemInfo(null), which destroys their instantiated models.
		/// Default parts get UnInit, which does nothing, so their objects remain.
		/// </summary>
		public void UnInit()
		{
			foreach(var data in default_part_data_dict_)
			{
				data.Value.UnInit();
			}

			foreach(var data in part_data_dict_)
			{
				data.Value.ChangeItemInfo(null);
			}

			default_part_data_dict_.Clear();
			part_parent_list_.Clear();
			part_data_dict_.Clear();
		}

		/// <summary>
		/// Can run every frame: the per-part caches turn repeated, unchanged values into no writes.
		/// </summary>
		public void UpdateProperty()
		{
			for(var type = ActorPartSlotType.Weapon; type < ActorPartSlotType.Max; ++type)
			{
				var data = GetActivedPartData(type);

				if(null != data)
				{
					data.SetShadowHeight1(height_);
					data.SetDissolveRate1(dissolve_rate_);
					data.SetBlendRate1(blend_rate_);

					data.SetShadowHeight2(height_);
					data.SetDissolveRate2(dissolve_rate_);
					data.SetBlendRate2(blend_rate_);
				}
			}
		}

		public bool IsEquiped(EquipmentItemInfo info)
		{
			if(null == info)
			{
				return false;
			}

			return IsEquipedSlot(info.equipmentItemType.ToActorPartSlotType());
		}

		/// <summary>
		/// For example, equipping armour into an empty slot creates its entry, hides the default
		/// armour, instantiates the new model, applies layer_, and parents it to
		/// part_parent_list_[2]. Equipping an item with the same uniqueID returns before any of
		/// this happens.
		/// </summary>
		public void EquipItem(EquipmentItemInfo info)
		{
			if(null == info)
			{
				return;
			}

			var slot_type = info.equipmentItemType.ToActorPartSlotType();

			ActorPartData data = null;
			if(false == part_data_dict_.TryGetValue(slot_type, out data))
			{
				data = new ActorPartData();
				data.slotType = slot_type;

				part_data_dict_.Add(data.slotType, data);
			}

			if(data.EqualItemInfo(info))
			{
				return;
			}

			// The default model is hidden before the new one is built, so both never show at once.
			ShowDeafultPartModel(slot_type, false);

			data.ChangeItemInfo(info);

			data.SetChildLayerAll(layer_);

			if(slot_type == ActorPartSlotType.Weapon)
			{
				data.SetParent(part_parent_list_[0], part_parent_list_[1]);
			}
			else
			{
				data.SetParent(part_parent_list_[2], null);
			}
		}

		public void UnequipItem(EquipmentItemInfo info)
		{
			if(null == info)
			{
				return;
			}

			UnequipItem(info.equipmentItemType.ToActorPartSlotType());
		}

		/// <summary>
		/// Creates an empty entry if the slot was never used, so the dictionary always holds the
		/// slot afterwards. Clearing the item destroys the equipped models; the default model is
		/// then shown again.
		/// </summary>
		public void UnequipItem(ActorPartSlotType slot_type)
		{
			ActorPartData data = null;
			if(false == part_data_dict_.TryGetValue(slot_type, out data))
			{
				data = new ActorPartData();
				data.slotType = slot_type;

				part_data_dict_.Add(data.slotType, data);
			}

			data.ChangeItemInfo(null);

			ShowDeafultPartModel(slot_type, true);
		}

		public void ChangeMaterial(ActorPartSlotType slot_type, Material material)
		{
			var data = GetActivedPartData(slot_type);
			if(null != data)
			{
				data.ChangeMaterial(material);
			}
		}

		public void ChangeMaterialAll(Material material)
		{
			for(var type = ActorPartSlotType.Weapon; type < ActorPartSlotType.Max; ++type)
			{
				var data = GetActivedPartData(type);
				if(null != data)
				{
					data.ChangeMaterial(material);
				}
			}
		}

		public void ChangeMateiralToDefault(ActorPartSlotType slot_type)
		{
			var data = GetActivedPartData(slot_type);
			if(null != data)
			{
				data.ChangeMaterialToDefault();
			}
		}

		public void ChangeMaterialToDefaultAll()
		{
			for(var type = ActorPartSlotType.Weapon; type < ActorPartSlotType.Max; ++type)
			{
				var data = GetActivedPartData(type);
				if(null != data)
				{
					data.ChangeMaterialToDefault();
				}
			}
		}

		/// <summary>
		/// A default part has no item, so its getters return only the serialized objects and never
		/// instantiate.
		/// </summary>
		private void ShowDeafultPartModel(ActorPartSlotType slot_type, bool show)
		{
			ActorPartData data = null;
			if(default_part_data_dict_.TryGetValue(slot_type, out data))
			{
				if(null != data.part1Object)
				{
					data.part1Object.SetActive(show);
				}
				if(null != data.part2Object)
				{
					data.part2Object.SetActive(show);
				}
			}
		}

		/// <summary>
		/// For example: Armor equipped returns the equipped entry. After unequip the entry exists
		/// but is invalid, so the default Armor part is returned. If neither exists, the result is
		/// null.
		/// </summary>
		private ActorPartData GetActivedPartData(ActorPartSlotType slot_type)
		{
			ActorPartData data = null;
			part_data_dict_.TryGetValue(slot_type, out data);

			if(null == data || data.isInvalid)
			{
				if(false == default_part_data_dict_.TryGetValue(slot_type, out data))
				{
					return null;
				}
			}

			return data;
		}

	    private List<Transform> part_parent_list_ = new List<Transform>();

		private Dictionary<ActorPartSlotType, ActorPartData> default_part_data_dict_ = new Dictionary<ActorPartSlotType, ActorPartData>();
		private Dictionary<ActorPartSlotType, ActorPartData> part_data_dict_ = new Dictionary<ActorPartSlotType, ActorPartData>();

		/// <summary>
		/// Applied only when an item is equipped; changing it later does not relayer models that
		/// already exist.
		/// </summary>
		private int layer_;
		private float height_;
		private float dissolve_rate_;
		private float blend_rate_;
	}
}
