/*
 * Aims the camera at the avatar model on Init and turns the actor when the user drags.
 */
using UnityEngine;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Avatar_AvatarModelControllerUI : MonoObject
		{
			[SerializeField]
			Transform			cam_look_transform_	= null;

			#region Public Interface

			public void Init()
			{
				// Falls back to this object's own position when no look transform is set; only the
				// x coordinate is used, with y and z forced to 0.
				Vector3 look_position	= ( null == this.cam_look_transform_ ) ? this.transform.position : this.cam_look_transform_.position;

				CameraController.instance.AddLookPositionByCurrentSetting( new Vector3( look_position.x, 0.0f, 0.0f ) );
			}

			public void UnInit()
			{

			}

			#endregion

			/// <summary>
			/// Only horizontal drag counts, and its sign is flipped before it reaches
			/// RoatationAxisY.
			/// </summary>
			void OnDrag( Vector2 delta )
			{
				ActorObject.instance.RoatationAxisY( - delta.x );
			}
		} // class Avatar_AvatarModelControllerUI
	} // namespace UI
} // namespace OutGame
