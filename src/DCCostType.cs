/// <summary>
/// bucks must stay 0: AutoPushUI compares a cost type with 0 to pick "notEnoughBucks".
/// </summary>
public enum DCCostType
{
	bucks = 0,
	coin = 1,
	free = 2,
	notAvailable = 3
}
