/*
 * Acts as the root of the in-game UI. Awake publishes the component as a static instance. Init
 * fills in the game camera and UIRoot if none were assigned, records the root's manual size as the
 * UI size, and initializes the page and popup managers. MoveFrame forwards each frame to both
 * managers. The conversion methods map world or screen points into that UI size, so they rely on
 * Init having set screen_size_ and the camera.
 */
using UnityEngine;
using InGame;

namespace InGame.UI
{
    public class InGameUI : MonoBehaviour
    {
        public static InGameUI instance;

        [SerializeField]
        private PageUIManager page_ui_list_;

        [SerializeField]
        private PopupUIManager popup_ui_list_;

        [SerializeField]
        private UIRoot ui_root_;

        [SerializeField]
        private Camera game_camera_;

        /// <summary>
        /// UI画面サイズ
        /// </summary>
        private Vector2 screen_size_ = Vector2.zero;

        /// <summary>
        /// UI幅を取得する
        /// </summary>
        /// <value>The width.</value>
        public int width { get { return (int)screen_size_.x; } }

        /// <summary>
        /// UI高さを取得する
        /// </summary>
        /// <value>The height.</value>
        public int height { get { return (int)screen_size_.y; } }

        /// <summary>
        /// UI画面サイズを取得する
        /// </summary>
        /// <value>The size of the screen.</value>
        public Vector2 screenSize { get { return screen_size_; } }

        /// <summary>
        /// 初期化を行う
        /// </summary>
        public void Init()
        {
            // Falls back to Camera.main only when no camera was assigned in the inspector.
            if (null == game_camera_)
            {
                game_camera_ = Camera.main;
            }

            if (null == ui_root_)
            {
                ui_root_ = GetComponentInChildren<UIRoot>();
            }

            // Uses the root's manual width and height as the UI space, so every conversion below
            // scales into this size whatever the real screen resolution is.
            screen_size_ = new Vector2(ui_root_.manualWidth, ui_root_.manualHeight);

            page_ui_list_.Init();
            popup_ui_list_.Init();
        }

        /// <summary>
        /// 終了化を行う
        /// </summary>
        public void UnInit()
        {
            page_ui_list_.UnInit();
            popup_ui_list_.UnInit();
        }

        /// <summary>
        /// 時間を進める
        /// </summary>
        public void MoveFrame()
        {
            page_ui_list_.MoveFrame();
            popup_ui_list_.MoveFrame();
        }

        /// <summary>
        /// ゲームポジションをUIのローカルポジションに変換する
        /// </summary>
        /// <returns>The position to UIL ocal position.</returns>
        /// <param name="position">Position.</param>
        public Vector3 GamePositionToUILocalPosition(Vector3 position, UIAnchor.Side side)
        {            
            // Viewport points run from 0 to 1 starting at the camera's bottom left. Scaling by
            // screen_size_ turns them into UI units, so (0.5, 0.25) on a 1280x720 UI becomes (640,
            // 180). Because the Vector2 converts to a Vector3 with z 0, the depth is zeroed.
            Vector3 pos = game_camera_.WorldToViewportPoint(position);
            pos.Scale(screen_size_);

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
                    // Only Center changes the result: subtracting half the size moves the origin
                    // to the middle, so (640, 180) becomes (0, -180). Every other side returns the
                    // bottom-left based value unchanged.
                    pos -= (Vector3)screen_size_ / 2.0f;
                    break;

                case UIAnchor.Side.Right:
                    break;

                case UIAnchor.Side.BottomLeft:
                    break;

                case UIAnchor.Side.Bottom:
                    break;

                case UIAnchor.Side.BottomRight:
                    break;
            }
            return pos;
        }

        /// <summary>
        /// ゲームポジションをUIポジションに変換する
        /// </summary>
        /// <returns>The position to I position.</returns>
        /// <param name="position">Position.</param>
        public Vector3 GamePositionToUIPosition(Vector3 position, UIAnchor.Side side)
        {
            // Uses the same mapping as GamePositionToUILocalPosition; the step after the switch
            // rescales the result to another unit.
            Vector3 pos = game_camera_.WorldToViewportPoint(position);
            pos.Scale(screen_size_);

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
                    pos -= (Vector3)screen_size_ / 2.0f;
                    break;

                case UIAnchor.Side.Right:
                    break;

                case UIAnchor.Side.BottomLeft:
                    break;

                case UIAnchor.Side.Bottom:
                    break;

                case UIAnchor.Side.BottomRight:
                    break;
            }

            // Multiplies by 2 over the root's active height, so a Center result of (0, -180) with
            // activeHeight 720 becomes (0, -0.5).
            pos *= 2.0f / ui_root_.activeHeight;

            return pos;
        }

        /// <summary>
        /// マウスポジションをUIポジションに変換する
        /// </summary>
        /// <returns>The position to I position.</returns>
        /// <param name="position">Position.</param>
        public Vector3 MousePositionToUILocalPosition(Vector3 position, UIAnchor.Side side)
        {
            // UIは左下起点なので流用できない
            Vector3 pos = position;
            // Pixels are divided by Screen.width and Screen.height to get 0 to 1 fractions and are
            // then scaled into UI units. A touch at (540, 960) on a 1080x1920 screen with a
            // 720x1280 UI gives (360, 640). The second scale zeroes z.
            pos.Scale(new Vector3(1.0f / Screen.width, 1.0f / Screen.height, 1.0f));
            pos.Scale(screen_size_);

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
                    // With Center, that (360, 640) on a 720x1280 UI becomes (0, 0).
                    pos -= (Vector3)screen_size_ / 2.0f;
                    break;

                case UIAnchor.Side.Right:
                    break;

                case UIAnchor.Side.BottomLeft:
                    break;

                case UIAnchor.Side.Bottom:
                    break;

                case UIAnchor.Side.BottomRight:
                    break;
            }

            return pos;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        void Awake()
        {
            instance = this;
        }
    }
}
