// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt (the package is not available here).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// A serializable int holder that converts to and from int both ways, so arithmetic,
	/// comparisons and compound assignments go through int. The value is kept as it is.
	/// </summary>
	[Serializable]
	public struct ObscuredInt
	{
		private int value;

		public ObscuredInt(int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt obscured)
		{
			return obscured.value;
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
