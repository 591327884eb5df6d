/*
 * Holds camera presets keyed by setting type and applies one to the camera object. Init fills the
 * dictionary from the optional default setting and the serialized list, then selects the Default
 * preset. ChangeSetting remembers the chosen preset and sets it up with a zero look position.
 * AddLookPositionByCurrentSetting sets up the remembered preset again with a given position.
 */
using UnityEngine;
using System.Collections.Generic;

using Common;
using Utility;

namespace OutGame
{
	/// <summary>
	/// 카메라 제어 관리자.
	/// </summary>
    public class CameraController : MonoBehaviour
    {
        public static CameraController instance;

        [SerializeField]
        private CameraObject camera_object_;
        [SerializeField]
        private List<CameraSetting> setting_list_;
        [SerializeField]
        private CameraSetting default_setting_;

        [SerializeField] private bool auto_setting_;

        private CameraSetting currnet_setting_;
        private Dictionary<CameraSettingType, CameraSetting> setting_dict_ = new Dictionary<CameraSettingType, CameraSetting>();

		/// <summary>
		/// 초기화.
		/// </summary>
        public void Init()
        {
            if(null != default_setting_)
            {
                // Dictionary.Add throws on a duplicate key, so a listed Default entry alongside
                // default_setting_, two list entries of one type, or a second Init without UnInit
                // makes Init fail.
                setting_dict_.Add(CameraSettingType.Default, default_setting_ );
            }

            foreach (var setting in setting_list_)
                setting_dict_.Add(setting.settingType, setting);

            // If neither source supplies Default, nothing is applied and currnet_setting_ stays
            // null.
            ChangeSetting( CameraSettingType.Default );

        }

        /// <summary>
        /// 언-초기화.
        /// </summary>
        public void UnInit()
        {
            currnet_setting_ = null;
            setting_dict_.Clear();
        }

        /// <summary>
        /// 프레임 이동.
        /// </summary>
        public void MoveFrame()
        {
        }

		/// <summary>
		/// 카메라 세팅 값 변경.
		/// </summary>
		/// <param name="type">Type.</param>
        public void ChangeSetting(CameraSettingType type)
        {
            CameraSetting setting;
            // An unknown type is ignored and the previous preset stays current.
            if(setting_dict_.TryGetValue(type, out setting))
            {
                currnet_setting_ = setting;
                setting.Setup( camera_object_, Vector3.zero );
            }
        }

        /// <summary>
        /// 카메라 세팅값에 룩에트 포지션을 추가함.
        /// </summary>
        /// <param name="look_position">카메라 무브의 참조가 될 포지션, 값이 많이 조정됨.</param>
        public void AddLookPositionByCurrentSetting(Vector3 look_position)
        {
            // Before Init or after UnInit no preset is current, so the call does nothing.
            if (null == currnet_setting_)
                return;

            currnet_setting_.Setup(camera_object_, look_position);
        }

        private void Awake()
        {
            // The static points at the last controller to wake.
            instance = this;
        }
    }
}
