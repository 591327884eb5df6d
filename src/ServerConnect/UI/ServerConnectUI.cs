/*
 * Owns the server-connect page and popup managers and converts world positions into UI
 * coordinates. Init resolves the camera and UI root, falling back to the main camera and a child
 * UIRoot, and records the root's manual size. It then initializes both managers, which the UnInit
 * and MoveFrame methods also forward to. The two conversion methods depend on that recorded size,
 * so they give meaningful results only after Init.
 */
using UnityEngine;
using Utility;

namespace ServerConnect.UI
{
    public class ServerConnectUI : MonoBehaviour
    {
        static public ServerConnectUI instance;

        [SerializeField] private PageUIManager page_ui_list_ = null;
        [SerializeField] private PopupUIManager popup_ui_list_ = null;

        [SerializeField] private UIRoot ui_root_ = null;
        [SerializeField] private Camera game_camera_ = null;

        /// <summary>
        /// This is taken from the UI root's manual width and height, not from the device screen. It
        /// stays zero until Init, which would collapse every converted position to the origin.
        /// </summary>
        private Vector2 screen_size_ = Vector2.zero;
        public int width { get { return (int)screen_size_.x; } }
        public int height { get { return (int)screen_size_.y; } }
        public Vector2 screenSize { get { return screen_size_; } }

        public void Init()
        {
            if (null == game_camera_)
                game_camera_ = Camera.main;

            if (null == ui_root_)
                ui_root_ = GetComponentInChildren<UIRoot>();

            // Init must have found a UIRoot at this point; with neither a serialized nor a child
            // root, this line has none to read.
            screen_size_ = new Vector2(ui_root_.manualWidth, ui_root_.manualHeight);

            page_ui_list_.Init();
            popup_ui_list_.Init();
        }

        public void UnInit()
        {
            page_ui_list_.UnInit();
            popup_ui_list_.UnInit();
        }

        public void MoveFrame()
        {
            page_ui_list_.MoveFrame();
            popup_ui_list_.MoveFrame();
        }

        public Vector3 GamePositionToUILocalPosition(Vector3 position, UIAnchor.Side side)
        {
            // The viewport point runs from 0 to 1 on each axis, with (0,0) at the bottom-left of
            // the camera view.
            Vector3 ui_position = game_camera_.WorldToViewportPoint(position);
            // Scaling by the two-component size also sets z to 0. For example, with a size of
            // 1280x720, viewport (0.75, 0.5) becomes (960, 360, 0).
            ui_position.Scale(screen_size_);

            switch (side)
            {
                case UIAnchor.Side.TopLeft:
                    break;
                case UIAnchor.Side.Top:
                    break;
                case UIAnchor.Side.TopRight:
                    break;
                case UIAnchor.Side.Left:
                    break;
                // Only Center moves the origin, to the middle of the UI: (960, 360) becomes (320,
                // 0). Every other side keeps the bottom-left origin.
                case UIAnchor.Side.Center:
                    {
                        ui_position -= (Vector3)screen_size_ / 2.0f;
                    }
                    break;
                case UIAnchor.Side.Right:
                    break;
                case UIAnchor.Side.BottomLeft:
                    break;
                case UIAnchor.Side.Bottom:
                    break;
                case UIAnchor.Side.BottomRight:
                    break;
                default:
                    break;
            }

            return ui_position;
        }

        public Vector3 GamePositionToUIPosition(Vector3 position, UIAnchor.Side side)
        {
            Vector3 ui_position = game_camera_.WorldToViewportPoint(position);
            ui_position.Scale(screen_size_);

            switch (side)
            {
                case UIAnchor.Side.TopLeft:
                    break;
                case UIAnchor.Side.Top:
                    break;
                case UIAnchor.Side.TopRight:
                    break;
                case UIAnchor.Side.Left:
                    break;
                case UIAnchor.Side.Center:
                    {
                        ui_position -= (Vector3)screen_size_ / 2.0f;
                    }
                    break;
                case UIAnchor.Side.Right:
                    break;
                case UIAnchor.Side.BottomLeft:
                    break;
                case UIAnchor.Side.Bottom:
                    break;
                case UIAnchor.Side.BottomRight:
                    break;
                default:
                    break;
            }

            // The value is rescaled so that the root's active height spans 2 units. With an active
            // height of 720, the centered (320, 0) becomes about (0.889, 0).
            ui_position *= (2.0f / (float)ui_root_.activeHeight);

            return ui_position;
        }

        void Awake()
        {
            instance = this;
        }
    }
}
