/// <summary>
/// Holds the app's shared string constants (scene names, score groups, play modes, PlayerPrefs
/// keys, difficulty names, a version tag and catalogue and store URLs) plus LevelName, which turns
/// a level number into a difficulty name. Every field is static and is set once, in written order,
/// when the type is first used. That order matters in the URL block, where later fields read
/// BASE_URL and the platform name. They are mutable static fields rather than const, so other code
/// could reassign them at run time.
/// </summary>
public class ConstantsGE
{
	/// <summary>
	/// Maps 1 to LEVEL1 and 2 to LEVEL2. Every other value, including 0, negatives and 4, falls
	/// through to LEVEL3, so LevelName(0) returns the same text as LevelName(3). It reads the
	/// fields' current values, so reassigning them changes the result.
	/// </summary>
	public static string LevelName(int level) {
		string name;
		if (level == 1) {
			name = LEVEL1;
		} else if (level == 2) {
			name = LEVEL2;
		} else {
			name = LEVEL3;
		}
		return name;
	}

	/// <summary>
	/// SendMail.EmailUs appends this to the e-mail subject, after the runtime version name and
	/// platform.
	/// </summary>
	public static string VERSION = "v4.8.0";

	// SCENES
	public static string SCENE_EUROPE = "Europe";
	/// <summary>
	/// Scene values use underscores where the score-group values below use spaces, such as
	/// North_America against North America, so one set cannot stand in for the other.
	/// </summary>
	public static string SCENE_EUROPE_RIVERS = "Europe_Rivers";
	public static string SCENE_EUROPE_MOUNTAINS = "Europe_Mountains";
	public static string SCENE_NORTH_AMERICA = "North_America";
	public static string SCENE_NORTH_AMERICA_RIVERS = "North_America_Rivers";
	public static string SCENE_NORTH_AMERICA_MOUNTAINS = "North_America_Mountains";
	public static string SCENE_SOUTH_AMERICA = "South_America";
	public static string SCENE_SOUTH_AMERICA_RIVERS = "South_America_Rivers";
	public static string SCENE_SOUTH_AMERICA_MOUNTAINS = "South_America_Mountains";
	public static string SCENE_AFRICA = "Africa";
	public static string SCENE_AFRICA_RIVERS = "Africa_Rivers";
	public static string SCENE_AFRICA_MOUNTAINS = "Africa_Mountains";
	public static string SCENE_ASIA = "Asia";
	public static string SCENE_ASIA_RIVERS = "Asia_Rivers";
	public static string SCENE_ASIA_MOUNTAINS = "Asia_Mountains";
	public static string SCENE_OCEANIA = "Oceania";
	public static string SCENE_OCEANIA_RIVERS = "Oceania_Rivers";
	public static string SCENE_OCEANIA_MOUNTAINS = "Oceania_Mountains";
	public static string SCENE_USA = "USA";
	public static string SCENE_SPAIN_REGIONS = "Spain_Regions";
	public static string SCENE_SPAIN_PROVINCES = "Spain_Provinces";
	public static string SCENE_SPAIN_MOUNTAIN_SYSTEMS = "Spain_MountainSystems";
	public static string SCENE_SPAIN_MOUNTAINS = "Spain_Mountains";
	public static string SCENE_SPAIN_RIVERS = "Spain_Rivers";
	public static string SCENE_SPAIN_COASTS = "Spain_Coasts";
	public static string SCENE_SWEDEN_COUNTIES = "Sweden_Counties";
	public static string SCENE_SWEDEN_PROVINCES = "Sweden_Provinces";
	public static string SCENE_SWEDEN_RIVERS = "Sweden_Rivers";
	public static string SCENE_SWEDEN_URBAN_AREAS = "Sweden_UrbanAreas";
	public static string SCENE_RUSSIA_FEDERAL_SUBJECTS = "Russia_Federal_Subjects";
	public static string SCENE_RUSSIA_RIVERS = "Russia_Rivers";
	public static string SCENE_RUSSIA_MOUNTAINS = "Russia_Mountains";
	public static string SCENE_FRANCE_REGIONS = "France_Regions";
	public static string SCENE_FRANCE_DEPARTMENTS = "France_Departments";
	public static string SCENE_FRANCE_RIVERS = "France_Rivers";
	public static string SCENE_FRANCE_MOUNTAINS = "France_Mountains";
	public static string SCENE_USA_STATES = "USA_States";
	public static string SCENE_USA_MOUNTAINS = "USA_Mountains";
	public static string SCENE_USA_RIVERS = "USA_Rivers";
	public static string SCENE_CANADA_PROVINCES = "Canada_Provinces";
	public static string SCENE_CANADA_RIVERS = "Canada_Rivers";
	public static string SCENE_CANADA_MOUNTAINS = "Canada_Mountains";
	public static string SCENE_CHINA_PROVINCES = "China_Provinces";
	public static string SCENE_CHINA_RIVERS = "China_Rivers";
	public static string SCENE_CHINA_MOUNTAINS = "China_Mountains";
	public static string SCENE_ITALY_REGIONS = "Italy_Regions";
	public static string SCENE_ITALY_PROVINCES = "Italy_Provinces";
	public static string SCENE_ITALY_RIVERS = "Italy_Rivers";
	public static string SCENE_MEXICO_STATES = "Mexico_States";
	public static string SCENE_MEXICO_RIVERS = "Mexico_Rivers";

	// ScoreGroups
	public static string SCOREGROUP_EUROPE = "Europe";
	/// <summary>
	/// ScoreManager matches stored scores by exact string equality on group and mode. Where these
	/// values reach SaveScore, changing one would leave scores saved under the old text unreachable
	/// by GetHighScores.
	/// </summary>
	public static string SCOREGROUP_NORTH_AMERICA = "North America";
	public static string SCOREGROUP_SOUTH_AMERICA = "South America";
	public static string SCOREGROUP_AFRICA = "Africa";
	public static string SCOREGROUP_ASIA = "Asia";
	public static string SCOREGROUP_OCEANIA = "Oceania";
	public static string SCOREGROUP_USA = "United States";
	public static string SCOREGROUP_REGIONS = "Regions";
	public static string SCOREGROUP_PHYSICAL = "Physical";
	public static string SCOREGROUP_COUNTIES = "Counties";
	public static string SCOREGROUP_URBAN_AREAS = "Urban Areas";
	public static string SCOREGROUP_PROVINCES = "Provinces";
	public static string SCOREGROUP_FEDERAL_SUBJECTS = "Federal Subjects";
	public static string SCOREGROUP_FRANCE_REGIONS = "Regions France";
	public static string SCOREGROUP_DEPARTMENTS = "Departments";
	public static string SCOREGROUP_STATES = "States";
	public static string SCOREGROUP_PROVINCES_TERRITORIES = "Provinces & Territories";

	// Play modes
	public static string PLAYMODE_COUNTRIES = "Countries";
	/// <summary>
	/// Several play-mode values repeat score-group values word for word, such as States or
	/// Departments. ScoreManager stores group and mode as separate fields, so the overlap does not
	/// merge records.
	/// </summary>
	public static string PLAYMODE_CAPITALS = "Capitals";
	public static string PLAYMODE_FLAGS = "Flags";
	public static string PLAYMODE_MOUNTAIN_SYSTEMS = "Mountain Systems";
	public static string PLAYMODE_MOUNTAINS = "Mountains";
	public static string PLAYMODE_PEAKS = "Peaks";
	public static string PLAYMODE_RIVERS = "Rivers";
	public static string PLAYMODE_MONUMENTS = "Monuments";
	public static string PLAYMODE_REGIONS = "Regions";
	public static string PLAYMODE_STATES = "States";
	public static string PLAYMODE_PROVINCES = "Provinces";
	public static string PLAYMODE_COUNTIES = "Counties";
	public static string PLAYMODE_COAT_OF_ARMS = "Coat of Arms";
	public static string PLAYMODE_FEDERAL_SUBJECTS = "Federal Subjects";
	public static string PLAYMODE_REGIONS_FRANCE = "Regions France";
	public static string PLAYMODE_DEPARTMENTS = "Departments";
	public static string PLAYMODE_PROVINCES_TERRITORIES = "Provinces & Territories";
	public static string PLAYMODE_COASTS = "Coasts";
	public static string PLAYMODE_URBAN_AREAS = "Urban Areas";

	// Player Prefs keys
	public static string PP_CURRENT_PLAYER_ID = "CurrentPlayerID";
	/// <summary>
	/// These values name stored PlayerPrefs entries, so changing one orphans what earlier runs
	/// saved. Section.SpeakInfo treats PP_VOICES_ON as on only when it holds exactly 1.
	/// </summary>
	public static string PP_SOUNDS_ON = "soundsON";
	public static string PP_KM_ON = "kmON";
	public static string PP_INFOWHENFAIL_ON = "infoWhenFailON";
	public static string PP_BASICSTUDYMODE_ON = "basicStudyModeON";
	public static string PP_VOICES_ON = "voicesON";
	public static string PP_DISPUTEDTERRITORY_ON = "disputedTerritoryON";
	/// <summary>
	/// PlayModes.SavePlayModesSelection writes these three keys as 1 or 0. PlayModes.Start restores
	/// all three only when PP_Q1_SELECTED exists.
	/// </summary>
	public static string PP_Q1_SELECTED = "PP_Q1_SELECTED";
	public static string PP_Q2_SELECTED = "PP_Q2_SELECTED";
	public static string PP_FLAG_SELECTED = "PP_FLAG_SELECTED";

	// Levels
	public static string LEVEL1 = "Easy";
	public static string LEVEL2 = "Medium";
	public static string LEVEL3 = "Expert";

	// URLs
	public static string URL_MORE_APPS_IPAD = "http://www.apps.example/JSON_Unity/MoreApps_iPad.json";
	public static string URL_MORE_APPS_IPHONE = "http://www.apps.example/JSON_Unity/MoreApps_iPhone.json";
	public static string URL_MORE_APPS_MAC = "http://www.apps.example/JSON_Unity/MoreApps_Mac.json";
	/// <summary>
	/// This is chosen once, when the type initialises. The first file is used when MV_Runtime
	/// reports exactly "Android", and the second for any other platform name.
	/// </summary>
	public static string URL_MORE_APPS_ANDROID = (MV_Runtime.GetPlatformName() == "Android") ? 
		"http://www.apps.example/JSON_Unity/MoreApps_Android.json" : "http://www.apps.example/JSON_Unity/MoreApps_Amazon.json";
	public static string URL_MORE_APPS_WIN = "http://www.apps.example/JSON_Unity/MoreApps_Win.json";

	/// <summary>
	/// BASE_URL must stay declared above the URL_GE fields. Static initialisers run in textual
	/// order, so if it came after them it would still be null when they concatenate it, leaving
	/// only the package id.
	/// </summary>
	private static string BASE_URL = (MV_Runtime.GetPlatformName() == "Android") ? "market://details?id=" : "amzn://apps/android?p=";

	public static string URL_GE_WORLD = BASE_URL + "com.meldaRen.GeoExpert";
	public static string URL_GE_WORLD_LITE = BASE_URL + "com.meldaRen.GeoExpertLite";
	/// <summary>
	/// A second platform check: only the name "Amazon Underground" selects the .underground id. It
	/// is still joined to BASE_URL, which for that name takes the non-Android prefix.
	/// </summary>
	public static string URL_GE_USA = BASE_URL + ((MV_Runtime.GetPlatformName () == "Amazon Underground") ? "com.meldaRen.GeoExpertUSA.underground" : "com.meldaRen.GeoExpertUSA");
	public static string URL_GE_SPAIN = BASE_URL + "com.meldaRen.GeoExpertSpain";
	public static string URL_GE_CANADA = BASE_URL + "com.meldaRen.GeoExpertCanada";
	public static string URL_GE_FRANCE = BASE_URL + "com.meldaRen.GeoExpertFrance";
	public static string URL_GE_SWEDEN = BASE_URL + "com.meldaRen.GeoExpertSweden";
	public static string URL_GE_RUSSIA = BASE_URL + "com.meldaRen.GeoExpertRussia";
	public static string URL_GE_CHINA = BASE_URL + "com.meldaRen.GeoExpertChina";
	public static string URL_GE_ITALY = BASE_URL + "com.meldaRen.GeoExpertItaly";
	public static string URL_GE_MEXICO = BASE_URL + "com.meldaRen.GeoExpertMexico";
}
