namespace OutGame
{
	/// <summary>
	/// Keeps selection systems by name and relays their select events.
	/// </summary>
	public interface SelectItemSystemBinder
	{
		T GetSystemByName<T>(string name) where T : SelectItemSystemImpl;
	}
}
