/*
 * A serializable holder for one integer upgrade value named bump.
 */
using System;

[Serializable]
public class ItemUpgradeInfo
{
	public int bump;
}
