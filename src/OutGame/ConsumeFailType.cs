namespace OutGame
{
	/// <summary>
	/// Why CurrencyConsumeAgent.onFail was raised. The agent gives Cancel when the player declines a
	/// dialog, and MoveToShop when the player answers the shortage dialog by going to the shop.
	/// LackOfCurrency and CurrencyShortage are other names the states use for that same answer.
	/// </summary>
	public enum ConsumeFailType
	{
		Cancel,
		MoveToShop,
		LackOfCurrency		= MoveToShop,
		CurrencyShortage	= MoveToShop,
	}
}
