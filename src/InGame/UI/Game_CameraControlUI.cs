/*
 * Drives a toggle button for the third-person camera's auto-follow flag. Init fetches the
 * controller from the camera manager and syncs the two indicator objects. OnClick flips the flag
 * on the controller and syncs them again. Init must run before OnClick or RefreshButtonState,
 * since both read controller_, which UnInit clears.
 */
using UnityEngine;
using Utility;

namespace InGame.UI
{
    public class Game_CameraControlUI : MonoObject
    {
        [SerializeField]
        private GameObject on_obj_;

        [SerializeField]
        private GameObject off_obj_;

        private InGame.ThirdPersonCameraController controller_;

        /// <summary>
        /// 初期化を行う
        /// </summary>
        public void Init()
        {
            controller_ = CameraControllerManager.instance.GetThirdPersonCameraController();
            RefreshButtonState();
        }

        /// <summary>
        /// 終了化を行う
        /// </summary>
        public void UnInit()
        {
            controller_ = null;
        }

        /// <summary>
        /// 時間を進める
        /// </summary>
        public void MoveFrame()
        {

        }

        /// <summary>
        /// 再描画する
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// スイッチの状態を更新する
        /// </summary>
        public void RefreshButtonState()
        {
            // Exactly one of the two objects is active, matching the flag at the time of this
            // call, so changes made elsewhere show only after this runs again.
            on_obj_.SetActive(controller_.autoFollow);
            off_obj_.SetActive(!controller_.autoFollow);
        }

        /// <summary>
        /// スイッチを操作した
        /// </summary>
        public void OnClick()
        {
            controller_.autoFollow = !controller_.autoFollow;
            RefreshButtonState();
        }
    }
}
