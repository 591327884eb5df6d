namespace OutGame
{
	/// <summary>
	/// The kinds of local push event. The name builds the message key, e.g.
	/// KEY_PUSH_EVENT_PurchaseFreeTypeProduct.
	/// </summary>
	public enum PushEventType
	{
		PurchaseFreeTypeProduct,
	}
}
