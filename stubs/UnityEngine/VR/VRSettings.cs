// Stand-in for UnityEngine.VR.VRSettings (engine not available here): the enabled flag is kept.
namespace UnityEngine.VR
{
	public static class VRSettings
	{
		public static bool enabled { get; set; }

		public static void LoadDeviceByName(string deviceName) { }
	}
}
