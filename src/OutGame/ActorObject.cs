/*
 * Drives a character model whose visible parts are managed by an ActorPartSystem. Init passes it
 * the object's layer, the default part data and the parent transforms. MoveFrame sends it the
 * current height each frame. Each equip or unequip call changes parts and then rebinds the
 * Animator. Awake stores the actor in a static field for global access.
 */
using UnityEngine;
using System.Collections.Generic;

using Utility;
using Common;


namespace OutGame
{
	/// <summary>
	/// 유저 액터 오브젝트.
	/// </summary>
	public class ActorObject : MonoObject
	{
		public static ActorObject instance;

		[SerializeField]
		private Animator animator_;
		[SerializeField]
		private List<Transform> part_parent_list_ = new List<Transform>();
		[SerializeField]
		private List<ActorPartData> default_part_data_list_ = new List<ActorPartData> ();

		private ActorPartSystem part_system_ = new ActorPartSystem();


		/// <summary>
		/// 초기화.
		/// </summary>
		public void Init()
		{
			// The layer is assigned first so the value is already in place when the part system's
			// Init runs.
			part_system_.layer = this.gameObject.layer;
			part_system_.Init( default_part_data_list_, part_parent_list_ );
		}

		/// <summary>
		/// 언-초기화.
		/// </summary>
		public void UnInit()
		{
			part_system_.UnInit();
		}

		/// <summary>
		/// 프레임 이동.
		/// </summary>
		public void MoveFrame()
		{
			// Height is the world Y position, refreshed before every UpdateProperty call.
			part_system_.height = this.transform.position.y;
			part_system_.UpdateProperty();
		}

		public bool IsEquiped(EquipmentItemInfo info)
		{
			return part_system_.IsEquiped( info );
		}

		public bool IsEquipedSlot(ActorPartSlotType slot_type)
		{
			return part_system_.IsEquipedSlot( slot_type );
		}

		/// <summary>
		/// 아이템 착용.
		/// </summary>
		/// <param name="info">Info.</param>
		public void EquipItem(EquipmentItemInfo info)
		{
			part_system_.EquipItem( info );

            // Rebinding after the part swap makes the Animator resolve its bindings against the
            // changed hierarchy.
            animator_.Rebind();
		}

		/// <summary>
		/// 아이템 착용 해제.
		/// </summary>
		/// <param name="info">Info.</param>
		public void UnequipItem( EquipmentItemInfo info )
		{
			part_system_.UnequipItem( info );

            animator_.Rebind();
        }

		public void UnequipItemBySlotType( ActorPartSlotType slot_type )
		{
			// Uses the slot-type overload, so whatever occupies that slot is removed without
			// needing its item info.
			part_system_.UnequipItem( slot_type );

			animator_.Rebind();
        }

		/// <summary>
		/// 회전 설정.
		/// </summary>
		/// <param name="rotation">Rotation.</param>
		public void SetRotation( Quaternion rotation )
		{
			transform.rotation = rotation;
		}

		/// <summary>
		/// 위치 설정.
		/// </summary>
		/// <param name="position">Position.</param>
		public void SetPosition( Vector3 position )
		{
			transform.position = position;
		}

		public void RoatationAxisY( float delta )
		{
			// Post-multiplying by the Y-axis turn rotates delta degrees about the actor's current
			// local up axis.
			this.SetRotation( this.rotation * Quaternion.AngleAxis( delta, Vector3.up ) );
		}

		public void Show( bool show )
		{
			this.SetActive( show );
		}

		public void ClearRoation()
		{
			this.SetRotation( Quaternion.identity );
		}

		private void Awake()
		{
			// Each Awake overwrites the static, so with several actors the last one awakened wins.
			instance = this;   
        }
	}
}
