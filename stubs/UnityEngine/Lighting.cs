// Stand-in for UnityEngine's RenderSettings, LightmapSettings and LightmapData (engine not available here): values are kept.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static Color ambientSkyColor { get; set; }
		public static Color ambientEquatorColor { get; set; }
		public static Color ambientGroundColor { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; } = 0.01f;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public class LightmapData
	{
		public Texture2D lightmapColor { get; set; }
	}
}
