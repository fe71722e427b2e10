/*
 * Works out, from a scene name and the game version in GameData.instance, which play modes a map
 * offers (up to three), what kind of map it is, and whether it has a flag-style mode. The
 * constructor holds all the logic. It branches on the game version, then matches the scene name
 * against that version's ConstantsGE scene constants and sets every field in one pass. playMode1
 * holds the main mode, and playMode2 and playMode3 hold extra modes, with string.Empty marking an
 * unused slot. Nothing here changes the fields afterwards, so callers read them straight after
 * construction.
 */
using System;

public class MapData 
{
	/// <summary>
	/// The scene name exactly as passed in; it is the key the constructor matches against.
	/// </summary>
	public string mapName;
	
	/// <summary>
	/// The three mode slots are positional, and an empty slot can sit between filled ones. Sweden
	/// provinces leave playMode2 empty but set playMode3, so a loop that stops at the first empty
	/// slot would miss the coat-of-arms mode.
	/// </summary>
	public string playMode1;
	public string playMode2;
	public string playMode3;

	/// <summary>
	/// Set together with the modes, but it does not carry the same information as hasFlag. Sweden
	/// urban areas, China provinces and Italy provinces are all POLITICAL yet have hasFlag false.
	/// </summary>
	public MAP_VERSIONS mapVersion;

	/// <summary>
	/// For every matched scene, this stays true exactly when playMode3 holds FLAGS or COAT_OF_ARMS.
	/// A scene name that matches nothing leaves it true.
	/// </summary>
	public bool hasFlag;

	/// <summary>
	/// Requires GameData.instance to be set, since every version test reads it. Inside a version
	/// branch, a null _mapName throws NullReferenceException at the first Equals or EndsWith. A
	/// name that matches no scene in a non-WORLD branch, or a version with no branch, leaves the
	/// three modes null, mapVersion at the enum's default value and hasFlag true.
	/// </summary>
	public MapData(string _mapName)
	{
		mapName = _mapName;

		// This is the default; branches that have no flag-style mode clear it below.
		hasFlag = true;

		// WORLD is the only version that matches by suffix and ends with a plain else, so every
		// scene name there gets a full set of fields.
		if(GameData.instance.gameVersion == GAME_VERSIONS.WORLD)
		{
			// The exact USA scene test runs before the suffix tests, so that scene keeps its
			// states, capitals and flags modes even if its name also ends in one of the suffixes.
			if(_mapName.Equals(ConstantsGE.SCENE_USA))
			{
				playMode1 = ConstantsGE.PLAYMODE_STATES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.EndsWith("_Rivers"))
			{
				// Any WORLD scene whose name ends in "_Rivers" gets this rivers-only setup.
				// EndsWith is case-sensitive, so a name ending in "_rivers" falls through to the
				// political default.
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
			else if(_mapName.EndsWith("_Mountains"))
			{
				// Mountain maps offer peaks as a second mode and leave the third slot empty.
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAINS;
				playMode2 = ConstantsGE.PLAYMODE_PEAKS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS;
				hasFlag = false;
			}
			else
			{
				// Fallback for every other WORLD scene name, including misspelled ones: a
				// countries map with capitals and flags.
				playMode1 = ConstantsGE.PLAYMODE_COUNTRIES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.SPAIN) 
		{
			// Non-WORLD versions match with exact Equals against scene constants and have no else,
			// so only the listed scenes get their fields set.
			if(_mapName.Equals(ConstantsGE.SCENE_SPAIN_REGIONS))
			{
				playMode1 = ConstantsGE.PLAYMODE_REGIONS;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SPAIN_PROVINCES))
			{
				playMode1 = ConstantsGE.PLAYMODE_PROVINCES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SPAIN_MOUNTAIN_SYSTEMS))
			{
				// MOUNTAINS_SYSTEMS and COASTS are set as map versions only in this Spain branch.
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAIN_SYSTEMS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS_SYSTEMS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SPAIN_MOUNTAINS))
			{
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAINS;
				playMode2 = ConstantsGE.PLAYMODE_PEAKS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SPAIN_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SPAIN_COASTS))
			{
				playMode1 = ConstantsGE.PLAYMODE_COASTS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.COASTS;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.SWEDEN) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_SWEDEN_COUNTIES))
			{
				playMode1 = ConstantsGE.PLAYMODE_COUNTIES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				// Sweden puts coat of arms in the third slot instead of flags, and hasFlag stays
				// true.
				playMode3 = ConstantsGE.PLAYMODE_COAT_OF_ARMS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SWEDEN_PROVINCES))
			{
				playMode1 = ConstantsGE.PLAYMODE_PROVINCES;
				// An empty second slot with a filled third one, which is why the slots have to be
				// read by position.
				playMode2 = string.Empty;
				playMode3 = ConstantsGE.PLAYMODE_COAT_OF_ARMS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SWEDEN_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_SWEDEN_URBAN_AREAS))
			{
				playMode1 = ConstantsGE.PLAYMODE_URBAN_AREAS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				// Urban areas count as POLITICAL but offer no flag-style mode.
				mapVersion = MAP_VERSIONS.POLITICAL;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.RUSSIA) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_RUSSIA_FEDERAL_SUBJECTS))
			{
				playMode1 = ConstantsGE.PLAYMODE_FEDERAL_SUBJECTS;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_RUSSIA_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_RUSSIA_MOUNTAINS))
			{
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAINS;
				playMode2 = ConstantsGE.PLAYMODE_PEAKS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.FRANCE) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_FRANCE_REGIONS))
			{
				playMode1 = ConstantsGE.PLAYMODE_REGIONS_FRANCE;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_FRANCE_DEPARTMENTS))
			{
				playMode1 = ConstantsGE.PLAYMODE_DEPARTMENTS;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_FRANCE_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_FRANCE_MOUNTAINS))
			{
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAINS;
				playMode2 = ConstantsGE.PLAYMODE_PEAKS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.USA) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_USA_STATES))
			{
				playMode1 = ConstantsGE.PLAYMODE_STATES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_USA_MOUNTAINS))
			{
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAINS;
				playMode2 = ConstantsGE.PLAYMODE_PEAKS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_USA_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.CANADA) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_CANADA_PROVINCES))
			{
				playMode1 = ConstantsGE.PLAYMODE_PROVINCES_TERRITORIES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_CANADA_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_CANADA_MOUNTAINS))
			{
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAINS;
				playMode2 = ConstantsGE.PLAYMODE_PEAKS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.CHINA) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_CHINA_PROVINCES))
			{
				// China provinces keep capitals but have no third mode, so hasFlag is cleared on a
				// political map; Italy provinces below do the same.
				playMode1 = ConstantsGE.PLAYMODE_PROVINCES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.POLITICAL;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_CHINA_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_CHINA_MOUNTAINS))
			{
				playMode1 = ConstantsGE.PLAYMODE_MOUNTAINS;
				playMode2 = ConstantsGE.PLAYMODE_PEAKS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.MOUNTAINS;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.ITALY) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_ITALY_REGIONS))
			{
				playMode1 = ConstantsGE.PLAYMODE_REGIONS;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
				// This explicit true matches the default set at the start of the constructor.
				hasFlag = true;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_ITALY_PROVINCES))
			{
				playMode1 = ConstantsGE.PLAYMODE_PROVINCES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.POLITICAL;
				hasFlag = false;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_ITALY_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
		}
		else if(GameData.instance.gameVersion == GAME_VERSIONS.MEXICO) 
		{
			if(_mapName.Equals(ConstantsGE.SCENE_MEXICO_STATES))
			{
				playMode1 = ConstantsGE.PLAYMODE_STATES;
				playMode2 = ConstantsGE.PLAYMODE_CAPITALS;
				playMode3 = ConstantsGE.PLAYMODE_FLAGS;
				mapVersion = MAP_VERSIONS.POLITICAL;
				hasFlag = true;
			}
			else if(_mapName.Equals(ConstantsGE.SCENE_MEXICO_RIVERS))
			{
				playMode1 = ConstantsGE.PLAYMODE_RIVERS;
				playMode2 = string.Empty;
				playMode3 = string.Empty;
				mapVersion = MAP_VERSIONS.RIVERS;
				hasFlag = false;
			}
		}
	}
}
