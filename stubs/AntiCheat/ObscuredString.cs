// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredString (the package is not available here).
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredString
	{
		private const string Key = "DCKey";

		/// <summary>
		/// XORs each character with a character of a fixed key. Applying it twice gives the
		/// original string back, and equal inputs give equal outputs (UserData uses it on
		/// dictionary keys).
		/// </summary>
		public static string EncryptDecrypt(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;

			char[] result = new char[value.Length];
			for (int i = 0; i < value.Length; i++)
				result[i] = (char)(value[i] ^ Key[i % Key.Length]);
			return new string(result);
		}
	}
}
