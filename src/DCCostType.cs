/// <summary>
/// What a cost is paid in: bucks or coins, or that it is free or cannot be bought.
/// </summary>
public enum DCCostType
{
	bucks = 0,
	coin = 1,
	free = 2,
	notAvailable = 3
}
