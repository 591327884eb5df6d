namespace OutGame.UI
{
	/// <summary>
	/// This is the listener for the top bar part that TopBarFlags.AvatarInfo enables.
	/// </summary>
	public interface AvatarInfoTopbarEventListener : TopbarEventListener
	{
	}
}
