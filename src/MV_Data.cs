/*
 * Serializable records describe each app edition and the build settings of each of its platforms,
 * while MV_Runtime answers queries about the active edition and platform. Each query loads the
 * "MV_AllData" asset from Resources again and returns a fixed fallback when the asset is missing.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MV_VersionData {
	public string appVersionName;
	public List<MV_PlatformData> platforms;
}

[System.Serializable]
public class MV_PlatformData {
	public string platformName;
	public string productName;
	public Texture2D iconImage;
	public string bundleIdentifier;
	public string bundleVersion;
	public List<Object> scenes;
}

public class MV_Runtime
{
	public static bool IsVersion(string appVersionName) {
		MV_AllData mv_allData = Resources.Load("MV_AllData") as MV_AllData;
		// Without the asset this returns false for every name, including the "GeoExpert" that
		// GetAppVersionName reports.
		if (mv_allData == null) return false;
		return appVersionName == mv_allData.activeVersion;
	}

	public static string GetAppVersionName() {
		MV_AllData mv_allData = Resources.Load("MV_AllData") as MV_AllData;
		if (mv_allData == null) return "GeoExpert";
		return mv_allData.activeVersion;
	}
    
    public static string GetPlatformName() {
		MV_AllData mv_allData = Resources.Load("MV_AllData") as MV_AllData;
		if (mv_allData == null) return "Unknown";
		return mv_allData.activePlatform;
	}
}
