/*
 * Holds the scene's page and popup managers, its UI root and a camera, and maps world positions
 * into UI space. Init fills in a missing camera or root, reads the root's manual resolution, then
 * initializes pages before popups; UnInit and MoveFrame follow the same order. The conversion
 * methods need Init first, because they read the camera, the root and the screen size.
 */
using Common.UI;
using UnityEngine;

namespace CI
{
	public class CIUI : MonoBehaviour
	{
		[SerializeField]
		PageUIManager page_ui_list_ = null;

		[SerializeField]
		PopupUIManager popup_ui_list_ = null;

		[SerializeField]
		UIRoot ui_root_ = null;

		[SerializeField]
		Camera game_camera_ = null;

		Vector2 screen_size_ = Vector2.zero;

		public static CIUI instance = null;

		public int width { get { return (int)screen_size_.x; } }
		public int height { get { return (int)screen_size_.y; } }

		public Vector2 screenSize { get { return screen_size_; } }

		public void Init()
		{
			if(null == game_camera_)
			{
				game_camera_ = Camera.main;
			}

			if(null == ui_root_)
			{
				ui_root_ = GetComponentInChildren<UIRoot>();
			}

			// The size is the root's manual resolution, not the device screen, so results are in
			// that design resolution.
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

		/// <summary>
		/// Example: viewport point (0.75, 0.5) with size 1280x720 scales to (960, 360). Center
		/// subtracts (640, 360) to give (320, 0). Every other side keeps the bottom-left origin. z
		/// becomes 0 because the Vector2 size converts with z 0.
		/// </summary>
		public Vector3 GamePositionToUILocalPosition(Vector3 position, UIAnchor.Side side)
		{
			var pos = game_camera_.WorldToViewportPoint(position);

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
				default:
					break;
			}

			return pos;
		}

		/// <summary>
		/// Same mapping as GamePositionToUILocalPosition, followed by a rescale by the root's
		/// active height.
		/// </summary>
		public Vector3 GamePositionToUIPosition(Vector3 position, UIAnchor.Side side)
		{
			var pos = game_camera_.WorldToViewportPoint(position);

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
				default:
					break;
			}

			// Example: x of 320 with activeHeight 720 becomes 320 * 2 / 720, about 0.889.
			pos *= 2.0f / ui_root_.activeHeight;

			return pos;
		}

		void Awake()
		{
			instance = this;
		}
	}
}
