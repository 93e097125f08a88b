/*
 * Applies this component's skybox, ambient colors and fog to the global render settings on
 * request. It loads one lightmap texture from Resources and unloads that texture when disabled.
 */
using UnityEngine;

public class RenderSettingLoader : MonoBehaviour {

	public Material skyMat;
	public Color skyColor;
	public Color equatorColor;
	public Color groundColor;
	public bool fogFlag;
	public Color fogColor;
	public float fogDensity;
	public string lightmapPath;
	Texture2D lightmapTex;

	public void UpdateRenderSetting () {
		UpdateBGData ();

	}
	void UpdateBGData () {

		RenderSettings.skybox = skyMat;
		RenderSettings.ambientSkyColor = skyColor;
		RenderSettings.ambientEquatorColor = equatorColor;
		RenderSettings.ambientGroundColor = groundColor;
		RenderSettings.fog = fogFlag;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogDensity = fogDensity;

		// Assigning a one-entry array replaces every lightmap previously set in LightmapSettings.
		LightmapData[] ld = new LightmapData[1];
		lightmapTex = Resources.Load(lightmapPath, typeof (Texture2D)) as Texture2D;
		ld[0] = new LightmapData();
		ld[0].lightmapColor = lightmapTex;
		LightmapSettings.lightmaps = ld;

	}

	void OnDisable () {
		// This is null until UpdateRenderSetting has run, so disabling earlier unloads nothing.
		if (lightmapTex != null) {
			Resources.UnloadAsset(lightmapTex);
		}
	}
}
