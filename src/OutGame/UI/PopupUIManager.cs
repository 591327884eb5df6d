/*
 * Popup manager keyed by PopupUIType and built on this namespace's PopupUI.
 */
namespace OutGame.UI
{
	using Common.UI;
	
	public class PopupUIManager : PopupUIManager<PopupUIType, PopupUI>
	{
		#region unity messages
		
		public PopupUIManager()
		{
		}
		
		#endregion
	}
}
