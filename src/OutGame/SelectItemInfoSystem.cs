namespace OutGame
{
	/// <summary>
	/// DeselectItemInfo takes no argument, so it cannot target one specific item.
	/// </summary>
	public interface SelectItemInfoSystem : SelectItemSystem
	{
		void SelectItemInfo( Common.DefaultItemInfo info );
		void DeselectItemInfo();
	}
}
