using System;

/// <summary>
/// A price or reward: what is paid or given, and how much.
/// </summary>
[Serializable]
public class DCCost
{
	public DCCostType type;
	public int amount;

	public DCCost(DCCostType type, int amount)
	{
		this.type = type;
		this.amount = amount;
	}
}
