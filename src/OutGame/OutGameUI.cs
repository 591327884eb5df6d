/*
 * Root of the out-game UI. Awake publishes the component as the static instance. Init fills in a
 * missing camera and UIRoot, records the UIRoot's manual size as the screen size, then initializes
 * the top bar, page and popup managers; UnInit and MoveFrame go through them in the same order.
 * Two helpers project world positions into that screen space.
 */
using UnityEngine;

namespace OutGame
{
	namespace UI
	{
		public class OutGameUI : MonoBehaviour
		{
			/// <summary>
			/// Set in Awake and null before that; if several of these awake, the last one wins.
			/// </summary>
			public static OutGameUI instance = null;

			[SerializeField]
			private TopBarUIManager		top_bar_ui_manager_	= null;
			[SerializeField]
			private PageUIManager		page_ui_manager_	= null;
			[SerializeField]
			private PopupUIManager		popup_ui_manager_	= null;

			[SerializeField]
			private UIRoot				ui_root_			= null;
			[SerializeField]
			private Camera				game_camera_		= null;

			/// <summary>
			/// Comes from the UIRoot's manual width and height, not the device resolution; width
			/// and height truncate it to int.
			/// </summary>
			private	Vector2				screen_size_		= Vector2.zero;

			public int width
			{
				get
				{
					return (int)screen_size_.x;
				}
			}

			public int height
			{
				get
				{
					return (int)screen_size_.y;
				}
			}

			public Vector2 screenSize
			{
				get
				{
					return screen_size_;
				}
			}

			public void Init()
			{
				if( null == game_camera_ )
				{
					game_camera_	= Camera.main;
				}

				if( null == ui_root_ )
				{
					ui_root_		= GetComponentInChildren<UIRoot>();
				}

				// Needs a UIRoot from the inspector or from the children, or this line fails.
				screen_size_		= new Vector2( ui_root_.manualWidth, ui_root_.manualHeight );

				this.top_bar_ui_manager_.Init();
				this.page_ui_manager_.Init();
				this.popup_ui_manager_.Init();
			}

			public void UnInit()
			{
				this.top_bar_ui_manager_.UnInit();
				this.page_ui_manager_.UnInit();
				this.popup_ui_manager_.UnInit();
			}

			public void MoveFrame()
			{
				this.top_bar_ui_manager_.MoveFrame();
				this.page_ui_manager_.MoveFrame();
				this.popup_ui_manager_.MoveFrame();
			}

			public Vector3 GamePositionToUILocalPosition( Vector3 position, UIAnchor.Side side )
			{
				// Viewport coordinates run from 0 to 1 and are scaled to the screen size; z
				// becomes 0, because the Vector2 converts with z 0. With a 1280x720 size, viewport
				// (0.75, 0.5) gives (960, 360).
				Vector3 ret	= game_camera_.WorldToViewportPoint( position );
				ret.Scale( (Vector3)screen_size_ );

				switch( side )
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
					// Only Center moves the origin, to the middle of the screen: (960, 360)
					// becomes (320, 0). All other sides keep the bottom-left origin.
					ret	-= ( (Vector3)screen_size_ / 2 );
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
				

				return ret;
			}

			public Vector3 GamePositionToUIPosition( Vector3 position, UIAnchor.Side side )
			{
				Vector3 ret	= game_camera_.WorldToViewportPoint( position );
				ret.Scale( (Vector3)screen_size_ );

				switch( side )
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
					ret	-= ( (Vector3)screen_size_ / 2 );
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

				// Same projection as the local version, then scaled by 2 over the root's active
				// height: with an active height of 720, (320, 0) becomes about (0.889, 0).
				ret	*= ( 2 / (float)ui_root_.activeHeight );
				

				return ret;
			}

			private void Awake()
			{
				instance	= this;
			}
		}
	} // namespace UI
} // namespace OutGame
