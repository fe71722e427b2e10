/*
 * Holds the per-edition catalogue of map scenes and score groups, and exposes the last-awoken
 * component through the static instance. Awake first picks a "more apps" link from the runtime
 * platform and device model. It then uses the inspector-set gameVersion to fill the score and user
 * file names, store URLs, mapsList and scoreGroups. Last, it builds mapDataDict and
 * scoreGroupDataDict keyed by those names. GetPlayMode, MapVersion and HasFlagMap index
 * mapDataDict, so they only work after Awake and for scenes of the current edition. GetScoreGroup
 * is a fixed name-to-group table that reads gameVersion only for SCENE_USA_RIVERS.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector before play. Awake only assigns mapsList and scoreGroups inside the
    /// branch whose value matches this field, and then iterates both arrays, so the value must be
    /// one of the handled editions.
    /// </summary>
    public GAME_VERSIONS gameVersion;

    [HideInInspector]
    public string[] mapsList;
    [HideInInspector]
    public Dictionary<string, MapData> mapDataDict;

    [HideInInspector]
    public string[] scoreGroups;
    [HideInInspector]
    public Dictionary<string, ScoreGroupData> scoreGroupDataDict;

    [HideInInspector]
    public string scoreFileName;
    [HideInInspector]
    public string usersFileName;

    [HideInInspector]
    public string moreAppsLink;

    /// <summary>
    /// Opened by GoReviewApp. Each edition branch in Awake assigns it.
    /// </summary>
    string appStoreURL;
	/// <summary>
	/// Opened by GoBuyFullVersion. Only the WORLD branch assigns it, so in other editions it keeps
	/// the default null.
	/// </summary>
	string appStoreURLFullVersion;

    [HideInInspector]
    public static GameData instance { get; private set; }
    
    /// <summary>
    /// The order matters: the dictionaries are built last because they iterate the arrays the
    /// edition branch has just created.
    /// </summary>
    void Awake()
    {
        instance = this; 

		// On iOS, the device model string decides between the iPad and iPhone links. For example,
		// a model containing "iPad" gets URL_MORE_APPS_IPAD.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (SystemInfo.deviceModel.Contains("iPad"))
			{
				moreAppsLink = ConstantsGE.URL_MORE_APPS_IPAD;
			}
			else
			{
				moreAppsLink = ConstantsGE.URL_MORE_APPS_IPHONE;
			}
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			moreAppsLink = ConstantsGE.URL_MORE_APPS_ANDROID;
		}
		else if (Application.platform == RuntimePlatform.OSXPlayer)
		{
			moreAppsLink = ConstantsGE.URL_MORE_APPS_MAC;
		}
		else
		{
			// Fallback for every platform not matched above, which includes the editor and any
			// non-Windows player.
			moreAppsLink = ConstantsGE.URL_MORE_APPS_WIN;
		}
        	

		// Init
		if (gameVersion == GAME_VERSIONS.WORLD)
		{
			scoreFileName = "geoexpert-world-scores.dat";
			usersFileName = "geoexpert-world-users.dat";
			
			// The review link follows the running build. When MV_Runtime.IsVersion matches the
			// given name it points to the lite page, otherwise to the full page. The full-version
			// link on the next line is the full page either way.
			appStoreURL = MV_Runtime.IsVersion("GeoExpert - World Lite") ? ConstantsGE.URL_GE_WORLD_LITE : ConstantsGE.URL_GE_WORLD;
			appStoreURLFullVersion = ConstantsGE.URL_GE_WORLD;
			
			// SCENE_USA_RIVERS appears here and also in the USA edition. GetScoreGroup resolves
			// that shared scene differently per edition.
			mapsList = new string[]
			{
				// Political maps
				ConstantsGE.SCENE_EUROPE,
				ConstantsGE.SCENE_NORTH_AMERICA,
				ConstantsGE.SCENE_SOUTH_AMERICA,
				ConstantsGE.SCENE_AFRICA,
				ConstantsGE.SCENE_ASIA,
				ConstantsGE.SCENE_OCEANIA,
                ConstantsGE.SCENE_USA,
				
				// Rivers maps
				ConstantsGE.SCENE_EUROPE_RIVERS,
				ConstantsGE.SCENE_NORTH_AMERICA_RIVERS,
				ConstantsGE.SCENE_NORTH_AMERICA_MOUNTAINS,
				ConstantsGE.SCENE_SOUTH_AMERICA_RIVERS,
				ConstantsGE.SCENE_SOUTH_AMERICA_MOUNTAINS,
				ConstantsGE.SCENE_AFRICA_RIVERS,
				ConstantsGE.SCENE_ASIA_RIVERS,
				ConstantsGE.SCENE_OCEANIA_RIVERS,
                ConstantsGE.SCENE_USA_RIVERS,
				
				// Mountain maps
				ConstantsGE.SCENE_EUROPE_MOUNTAINS,
				ConstantsGE.SCENE_ASIA_MOUNTAINS,
				ConstantsGE.SCENE_AFRICA_MOUNTAINS,
				ConstantsGE.SCENE_OCEANIA_MOUNTAINS
			};
			
			// Seven groups: six continents plus USA. Every scene in the list above maps, through
			// GetScoreGroup, to one of these in the WORLD edition.
			scoreGroups = new string[]
			{
				ConstantsGE.SCOREGROUP_EUROPE,
				ConstantsGE.SCOREGROUP_NORTH_AMERICA,
				ConstantsGE.SCOREGROUP_SOUTH_AMERICA,
				ConstantsGE.SCOREGROUP_AFRICA,
				ConstantsGE.SCOREGROUP_ASIA,
				ConstantsGE.SCOREGROUP_OCEANIA,
                ConstantsGE.SCOREGROUP_USA
			};
		}
		else if (gameVersion == GAME_VERSIONS.SPAIN)
		{
			scoreFileName = "geoexpert-spain-scores.dat";
			usersFileName = "geoexpert-spain-users.dat";
			
			appStoreURL = ConstantsGE.URL_GE_SPAIN;
			
			mapsList = new string[]
			{
				ConstantsGE.SCENE_SPAIN_REGIONS,
				ConstantsGE.SCENE_SPAIN_PROVINCES,
				ConstantsGE.SCENE_SPAIN_MOUNTAIN_SYSTEMS,
				ConstantsGE.SCENE_SPAIN_MOUNTAINS,
				ConstantsGE.SCENE_SPAIN_RIVERS,
				ConstantsGE.SCENE_SPAIN_COASTS
			};
			
			scoreGroups = new string[]
			{
				ConstantsGE.SCOREGROUP_REGIONS,
				ConstantsGE.SCOREGROUP_PROVINCES,
				ConstantsGE.SCOREGROUP_PHYSICAL
			};
		}
		else if (gameVersion == GAME_VERSIONS.SWEDEN)
		{
			scoreFileName = "geoexpert-sweden-scores.dat";
			usersFileName = "geoexpert-sweden-users.dat";
			
			appStoreURL = ConstantsGE.URL_GE_SWEDEN;
			
			mapsList = new string[]
			{
				ConstantsGE.SCENE_SWEDEN_COUNTIES,
				ConstantsGE.SCENE_SWEDEN_PROVINCES,
				ConstantsGE.SCENE_SWEDEN_RIVERS,
				ConstantsGE.SCENE_SWEDEN_URBAN_AREAS
			};
			
			scoreGroups = new string[]
			{
				ConstantsGE.SCOREGROUP_COUNTIES,
				ConstantsGE.SCOREGROUP_PROVINCES,
				ConstantsGE.SCOREGROUP_PHYSICAL,
				ConstantsGE.SCOREGROUP_URBAN_AREAS
			};
		}
		else if (gameVersion == GAME_VERSIONS.RUSSIA)
		{
			scoreFileName = "geoexpert-russia-scores.dat";
			usersFileName = "geoexpert-russia-users.dat";
			
			appStoreURL = ConstantsGE.URL_GE_RUSSIA;
			
			mapsList = new string[]
			{
				ConstantsGE.SCENE_RUSSIA_FEDERAL_SUBJECTS,
				ConstantsGE.SCENE_RUSSIA_RIVERS,
				ConstantsGE.SCENE_RUSSIA_MOUNTAINS
			};
			
			scoreGroups = new string[]
			{
				ConstantsGE.SCOREGROUP_FEDERAL_SUBJECTS,
				ConstantsGE.SCOREGROUP_PHYSICAL
			};
		}
		else if (gameVersion == GAME_VERSIONS.FRANCE)
		{
			scoreFileName = "geoexpert-france-scores.dat";
			usersFileName = "geoexpert-france-users.dat";
			
			appStoreURL = ConstantsGE.URL_GE_FRANCE;
			
			mapsList = new string[]
			{
				ConstantsGE.SCENE_FRANCE_REGIONS,
				ConstantsGE.SCENE_FRANCE_DEPARTMENTS,
				ConstantsGE.SCENE_FRANCE_RIVERS,
				ConstantsGE.SCENE_FRANCE_MOUNTAINS
			};
			
			scoreGroups = new string[]
			{
				ConstantsGE.SCOREGROUP_FRANCE_REGIONS,
				ConstantsGE.SCOREGROUP_DEPARTMENTS,
				ConstantsGE.SCOREGROUP_PHYSICAL
			};
		}
		else if (gameVersion == GAME_VERSIONS.USA)
		{
			scoreFileName = "geoexpert-USA-scores.dat";
			usersFileName = "geoexpert-USA-users.dat";
			
			appStoreURL = ConstantsGE.URL_GE_USA;
			
			mapsList = new string[]
			{
				ConstantsGE.SCENE_USA_STATES,
				ConstantsGE.SCENE_USA_MOUNTAINS,
				ConstantsGE.SCENE_USA_RIVERS
			};
			
			scoreGroups = new string[]
			{
				ConstantsGE.SCOREGROUP_STATES,
				ConstantsGE.SCOREGROUP_PHYSICAL
			};
		}
        else if (gameVersion == GAME_VERSIONS.CANADA)
        {
            scoreFileName = "geoexpert-Canada-scores.dat";
            usersFileName = "geoexpert-Canada-users.dat";

            appStoreURL = ConstantsGE.URL_GE_CANADA;

            mapsList = new string[]
			{
				ConstantsGE.SCENE_CANADA_PROVINCES,
				ConstantsGE.SCENE_CANADA_RIVERS,
				ConstantsGE.SCENE_CANADA_MOUNTAINS
			};

            scoreGroups = new string[]
			{
				ConstantsGE.SCOREGROUP_PROVINCES_TERRITORIES,
				ConstantsGE.SCOREGROUP_PHYSICAL
			};
        }
        else if (gameVersion == GAME_VERSIONS.CHINA)
        {
            scoreFileName = "geoexpert-China-scores.dat";
            usersFileName = "geoexpert-China-users.dat";

            appStoreURL = ConstantsGE.URL_GE_CHINA;

            mapsList = new string[]
            {
                ConstantsGE.SCENE_CHINA_PROVINCES,
                ConstantsGE.SCENE_CHINA_RIVERS,
                ConstantsGE.SCENE_CHINA_MOUNTAINS
            };

            scoreGroups = new string[]
            {
                ConstantsGE.SCOREGROUP_PROVINCES,
                ConstantsGE.SCOREGROUP_PHYSICAL
            };
        }
        else if (gameVersion == GAME_VERSIONS.ITALY)
        {
            scoreFileName = "geoexpert-Italy-scores.dat";
            usersFileName = "geoexpert-Italy-users.dat";

            appStoreURL = ConstantsGE.URL_GE_ITALY;

            mapsList = new string[]
            {
                ConstantsGE.SCENE_ITALY_REGIONS,
                ConstantsGE.SCENE_ITALY_PROVINCES,
                ConstantsGE.SCENE_ITALY_RIVERS
            };

            scoreGroups = new string[]
            {
                ConstantsGE.SCOREGROUP_REGIONS,
                ConstantsGE.SCOREGROUP_PROVINCES,
                ConstantsGE.SCOREGROUP_PHYSICAL
            };
        }
        else if (gameVersion == GAME_VERSIONS.MEXICO)
        {
            scoreFileName = "geoexpert-Mexico-scores.dat";
            usersFileName = "geoexpert-Mexico-users.dat";

            appStoreURL = ConstantsGE.URL_GE_MEXICO;

            mapsList = new string[]
            {
                ConstantsGE.SCENE_MEXICO_STATES,
                ConstantsGE.SCENE_MEXICO_RIVERS
            };

            scoreGroups = new string[]
            {
                ConstantsGE.SCOREGROUP_STATES,
                ConstantsGE.SCOREGROUP_PHYSICAL
            };
        }
		
		// Create map data dictionary
		mapDataDict = new Dictionary<string, MapData>();
		// Keys come straight from mapsList, so this loop needs a non-null array with unique names.
		foreach (string mapName in mapsList) 
		{
			mapDataDict.Add(mapName, new MapData(mapName));
		}
		
		// Create score groups data
		scoreGroupDataDict = new Dictionary<string, ScoreGroupData>();
		foreach (string group in scoreGroups)
		{
			// Each group object is built with the current edition, so the same group name can
			// yield different data in different editions.
			scoreGroupDataDict.Add(group, new ScoreGroupData(group, gameVersion));
		}
	}
	
	/// <summary>
	/// Returns null when no branch matches, so callers must handle null for unknown scenes.
	/// Comparisons use string ==, which is ordinal, and the first matching branch wins. For
	/// example, SCENE_ASIA_MOUNTAINS gives SCOREGROUP_ASIA, and SCENE_SPAIN_COASTS gives
	/// SCOREGROUP_PHYSICAL.
	/// </summary>
	public string GetScoreGroup(string sceneName)
	{
		string scoreGroup = null;
		
		if (sceneName == ConstantsGE.SCENE_EUROPE ||
            sceneName == ConstantsGE.SCENE_EUROPE_RIVERS ||
            sceneName == ConstantsGE.SCENE_EUROPE_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_EUROPE;
		}
		else if (sceneName == ConstantsGE.SCENE_NORTH_AMERICA ||
            sceneName == ConstantsGE.SCENE_NORTH_AMERICA_RIVERS ||
            sceneName == ConstantsGE.SCENE_NORTH_AMERICA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_NORTH_AMERICA;
		}
		else if (sceneName == ConstantsGE.SCENE_SOUTH_AMERICA ||
            sceneName == ConstantsGE.SCENE_SOUTH_AMERICA_RIVERS ||
            sceneName == ConstantsGE.SCENE_SOUTH_AMERICA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_SOUTH_AMERICA;
		}
		else if (sceneName == ConstantsGE.SCENE_AFRICA ||
            sceneName == ConstantsGE.SCENE_AFRICA_RIVERS ||
            sceneName == ConstantsGE.SCENE_AFRICA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_AFRICA;
		}
		else if (sceneName == ConstantsGE.SCENE_ASIA ||
            sceneName == ConstantsGE.SCENE_ASIA_RIVERS ||
            sceneName == ConstantsGE.SCENE_ASIA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_ASIA;
		}
		else if (sceneName == ConstantsGE.SCENE_OCEANIA ||
            sceneName == ConstantsGE.SCENE_OCEANIA_RIVERS ||
            sceneName == ConstantsGE.SCENE_OCEANIA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_OCEANIA;
		}
        else if (sceneName == ConstantsGE.SCENE_USA)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_USA;
        }
        else if (sceneName == ConstantsGE.SCENE_SPAIN_REGIONS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_REGIONS;
		}
		else if (sceneName == ConstantsGE.SCENE_SPAIN_PROVINCES)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PROVINCES;
		}
		else if (sceneName == ConstantsGE.SCENE_SPAIN_MOUNTAIN_SYSTEMS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_SPAIN_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_SPAIN_RIVERS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_SPAIN_COASTS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_SWEDEN_COUNTIES)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_COUNTIES;
		}
		else if (sceneName == ConstantsGE.SCENE_SWEDEN_PROVINCES)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PROVINCES;
		}
		else if (sceneName == ConstantsGE.SCENE_SWEDEN_RIVERS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_SWEDEN_URBAN_AREAS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_URBAN_AREAS;
		}
		else if (sceneName == ConstantsGE.SCENE_RUSSIA_FEDERAL_SUBJECTS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_FEDERAL_SUBJECTS;
		}
		else if (sceneName == ConstantsGE.SCENE_RUSSIA_RIVERS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_RUSSIA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_FRANCE_REGIONS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_FRANCE_REGIONS;
		}
		else if (sceneName == ConstantsGE.SCENE_FRANCE_DEPARTMENTS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_DEPARTMENTS;
		}
		else if (sceneName == ConstantsGE.SCENE_FRANCE_RIVERS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_FRANCE_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_USA_STATES)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_STATES;
		}
		else if (sceneName == ConstantsGE.SCENE_USA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_USA_RIVERS)
		{
			// The same scene scores into SCOREGROUP_USA in the WORLD edition and into
			// SCOREGROUP_PHYSICAL in every other edition.
			scoreGroup = (gameVersion == GAME_VERSIONS.WORLD) ? ConstantsGE.SCOREGROUP_USA : ConstantsGE.SCOREGROUP_PHYSICAL;
		}
        else if (sceneName == ConstantsGE.SCENE_CANADA_PROVINCES)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PROVINCES_TERRITORIES;
		}
		else if (sceneName == ConstantsGE.SCENE_CANADA_RIVERS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
		else if (sceneName == ConstantsGE.SCENE_CANADA_MOUNTAINS)
		{
			scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
		}
        else if (sceneName == ConstantsGE.SCENE_CHINA_PROVINCES)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_PROVINCES;
        }
        else if (sceneName == ConstantsGE.SCENE_CHINA_RIVERS)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
        }
        else if (sceneName == ConstantsGE.SCENE_CHINA_MOUNTAINS)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
        }
        else if (sceneName == ConstantsGE.SCENE_ITALY_REGIONS)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_REGIONS;
        }
        else if (sceneName == ConstantsGE.SCENE_ITALY_PROVINCES)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_PROVINCES;
        }
        else if (sceneName == ConstantsGE.SCENE_ITALY_RIVERS)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
        }
        else if (sceneName == ConstantsGE.SCENE_MEXICO_STATES)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_STATES;
        }
        else if (sceneName == ConstantsGE.SCENE_MEXICO_RIVERS)
        {
            scoreGroup = ConstantsGE.SCOREGROUP_PHYSICAL;
        }
          
        	
		return scoreGroup;
	}
	
	/// <summary>
	/// The flags are tested in priority order, so the first true flag wins and gm3 is never read.
	/// For example, gm1=false, gm2=true, gm3=true gives playMode2, and all three false still gives
	/// playMode3.
	/// </summary>
	public string GetPlayMode(string sceneName, bool gm1, bool gm2, bool gm3)
	{
		string mode;
		// Throws KeyNotFoundException when sceneName is not a key of mapDataDict, and the flags
		// are not checked before this lookup.
		MapData mapData = this.mapDataDict[sceneName];
		
		if (gm1)
		{
			mode = mapData.playMode1;
		}
		else if (gm2)
		{
			mode = mapData.playMode2;
		}
		else
		{
			mode = mapData.playMode3;
		}
		
		return mode;
	}
	
	/// <summary>
	/// Reads the version stored on the MapData for this scene. It throws KeyNotFoundException for
	/// scenes outside the current edition's mapsList.
	/// </summary>
	public MAP_VERSIONS MapVersion(string sceneName)
	{
		MapData mapData = this.mapDataDict[sceneName];
		return mapData.mapVersion;
	}
	
	/// <summary>
	/// Same lookup as MapVersion, returning the hasFlag value stored on that scene's MapData.
	/// </summary>
	public bool HasFlagMap(string sceneName)
	{
		MapData mapData = this.mapDataDict[sceneName];
		return mapData.hasFlag;
	}
	
	public void GoReviewApp()
	{
		// Hands appStoreURL to the platform's URL handler, which is the lite or full store page
		// chosen in Awake.
		Application.OpenURL(appStoreURL);
	}
	
	public void GoBuyFullVersion()
	{
		// Uses appStoreURLFullVersion, which holds a URL only when the WORLD branch of Awake has
		// run.
		Application.OpenURL(appStoreURLFullVersion);
	}
}
