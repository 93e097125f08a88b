// Stand-in for UnityEngine.VR.VRSettings (engine not available here): the device name and the enabled flag are kept.
namespace UnityEngine.VR
{
	public static class VRSettings
	{
		public static bool enabled { get; set; }
		public static string loadedDeviceName { get; private set; } = "";

		public static void LoadDeviceByName(string deviceName) { loadedDeviceName = deviceName; }
	}
}
