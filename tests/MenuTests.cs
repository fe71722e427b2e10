/*
 * Tests the menu scene through the harness: settings, sounds, players, scores, the leaderboard,
 * level loading and edition-specific panels. Many tests save something, call Restart, and check it
 * again, because Restart shuts the engine down and starts it on the same data folder. Saved data
 * is checked in two ways: read straight from the PlayerPrefs text file through Saved, or through
 * the scene's objects and managers. Two tests instead seed the data files with an unexpected type
 * or a truncated stream, and check that the program starts with defaults and still saves
 * afterward.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>A setting as the PlayerPrefs file holds it, null when it was never saved.</summary>
	int? Saved(string key)
	{
		// The file holds lines of "key=value". The value after the first '=' is parsed as an int,
		// so a key with a non-integer value would throw here.
		string file = Path.Combine(dataPath, "PlayerPrefs.txt");
		string line = File.Exists(file) ? File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith(key + "=")) : null;
		return line == null ? null : int.Parse(line.Split('=')[1]);
	}

	[Fact]
	public void Initialization_FirstRunSavesDefaults_LaterRunsChangeNothing()
	{
		Start();
		Assert.Equal(60, Application.targetFrameRate);
		// The first start writes the sound, km and info-when-fail defaults as 1, and sets a 60 fps
		// target.
		Assert.Equal(new int?[] { 1, 1, 1 }, new[] { Saved("soundsON"), Saved("kmON"), Saved("infoWhenFailON") });
		PlayerPrefs.SetInt(ConstantsGE.PP_KM_ON, 0);
		Restart();
		// A later start must not overwrite a value saved in between.
		Assert.Equal(0, Saved("kmON"));
	}

	[Fact]
	public void Configuration_FirstRunShowsDefaults_AndAClickSavesAllSix()
	{
		Start();
		Assert.True(IsOn("soundsON_GO") && IsOn("kmON_GO") && IsOn("infoWhenFailON_GO") && IsOn("disputedTerritoryON_GO") && IsOn("English"));
		Assert.False(IsOn("miON_GO") || IsOn("basicStudyModeON_GO") || IsOn("voicesON_GO") || IsOn("Spanish"));
		// The disputed-territory setting is shown as on but is not written until something is
		// saved.
		Assert.Null(Saved("disputedTerritoryON"));
		Input("voicesON_GO Toggle.isOn true", "miON_GO Toggle.isOn true");
		// Any toggle change saves all six settings. Turning miles on turns kilometres off, so kmON
		// becomes 0.
		Assert.Equal(new int?[] { 1, 0, 1, 0, 1, 1 },
			new[] { "soundsON", "kmON", "infoWhenFailON", "basicStudyModeON", "voicesON", "disputedTerritoryON" }.Select(Saved));
	}

	[Fact]
	public void Configuration_ShowsSavedSettings_AndSavesFalseWithoutTheDisputedToggle()
	{
		Start();
		Input("kmON_GO Toggle.isOn false", "basicStudyModeON_GO Toggle.isOn true", "Spanish Toggle.isOn true");
		Restart();
		// Turning km off leaves miles on after the restart, and the saved Spanish language is
		// restored.
		Assert.True(IsOn("miON_GO") && IsOn("basicStudyModeON_GO") && IsOn("disputedTerritoryON_GO") && IsOn("Spanish"));
		Assert.False(IsOn("kmON_GO"));

		Engine.Shutdown();
		Engine.Reset();
		Scenes.Start(GAME_VERSIONS.WORLD);
		// The disputed toggle is made inactive before a frame runs, so the next save finds no
		// active toggle for it.
		GameObject.Find("disputedTerritoryON_GO").SetActive(false);
		Engine.Frame();
		Input("soundsON_GO Toggle.isOn false");
		// With the toggle gone, the disputed setting is saved as 0 rather than left unsaved.
		Assert.Equal(0, Saved("disputedTerritoryON"));
	}

	[Fact]
	public void AudioController_PlaysEachClip_OnlyWithSoundsOn()
	{
		Start();
		Input("AudioController AudioController.PlayButtonClick", "AudioController AudioController.PlayButtonClick2",
			"AudioController AudioController.PlayWindowShow", "AudioController AudioController.PlayWindowHide",
			"AudioController AudioController.PlaySound NOT_FOUND");
		// Each Play method writes one "sound:" line. An unknown name also plays, as "not found".
		Assert.Equal("sound: click\nsound: click2\nsound: window show\nsound: window hide\nsound: not found\n", Output());
		Input("soundsON_GO Toggle.isOn false", "AudioController AudioController.PlayButtonClick");
		// Once sounds are switched off, the click writes nothing.
		Assert.Equal("", Output());
	}

	[Fact]
	public void PlayerManager_AddsEditsAndSelectsPlayers_WhoSurviveARestart()
	{
		Start();
		Assert.Equal("Player", TextAt("Player Panel/Name"));
		Input("PlayerManager PlayerManager.AddPlayer false");
		Assert.True(At<EMOpenCloseMotion>("Edit Player Panel").isOpen);
		// AddPlayer(false) opens the edit panel with an empty name.
		Assert.Equal("", At<InputField>("Name Input").text);
		Input("Name Input InputField.text Ann", "Edit Avatar Image.sprite Avatar_03", "PlayerManager PlayerManager.UpdatePlayer");
		Restart();
		// The new player became the current one, and both name and avatar survive the restart.
		Assert.Equal("Ann", TextAt("Player Panel/Name"));
		Assert.Equal("Avatar_03", At<Image>("Players Panel/Ann/Avatar").sprite.name);
		Input("Player Toggle.isOn true");
		Assert.Equal("Player", TextAt("Player Panel/Name"));
		Assert.Equal("Avatar_01", At<Image>("Player Panel/Mask/Avatar").sprite.name);
		// Only the selected player's row shows the edit button.
		Assert.True(At("Players Panel/Player/Edit Player Button").activeSelf);
		Assert.False(At("Players Panel/Ann/Edit Player Button").activeSelf);
		Input("PlayerManager PlayerManager.EditPlayer");
		// EditPlayer fills the input with the selected player's name.
		Assert.Equal("Player", At<InputField>("Name Input").text);
	}

	[Fact]
	public void PlayerManager_EmptyNameGivesThePlayerTerm_RemovingTheLastRecreatesTheDefault()
	{
		Start();
		LocalizationManager.CurrentLanguage = "Spanish";
		// The third argument is the player ID: this score belongs to the default player 1, and
		// RemovePlayerScores(1) in the next test removes such scores.
		Find<ScoreManager>().SaveScore("Europe", "Countries", 1, 1, 100f, 1f, "");
		Input("PlayerManager PlayerManager.AddPlayer false", "PlayerManager PlayerManager.UpdatePlayer");
		// An empty name is replaced by the localised "player" term, here in Spanish.
		Assert.Equal("Jugador", TextAt("Player Panel/Name"));
		Input("Player Toggle.isOn true", "PlayerManager PlayerManager.RemovePlayer");
		// Removing a player also removes their scores and closes the edit panel.
		Assert.Empty(Find<ScoreManager>().GetHighScores("Europe", "Countries"));
		Assert.False(At<EMOpenCloseMotion>("Edit Player Panel").isOpen);
		// The remaining player has ID 2 and becomes the current one.
		Assert.Equal("2", TextAt("Players Panel/Jugador/ID"));
		Assert.Equal(2, PlayerPrefs.GetInt(ConstantsGE.PP_CURRENT_PLAYER_ID));
		Input("PlayerManager PlayerManager.RemovePlayer");
		// Removing the last player creates a new default player. It gets ID 3, so the removed IDs
		// are not reused.
		Assert.Equal("3", TextAt("Players Panel/Jugador/ID"));
		Assert.Equal(3, PlayerPrefs.GetInt(ConstantsGE.PP_CURRENT_PLAYER_ID));
	}

	[Fact]
	public void ScoreManager_KeepsTheBestScorePerPlayer_AndTheTopThreeSurviveARestart()
	{
		Start();
		ScoreManager scores = Find<ScoreManager>();
		scores.SaveScore("Europe", "Flags", 1, 1, 100f, 0.5f, "01:00");
		scores.SaveScore("Europe", "Flags", 1, 1, 80f, 0.4f, "01:00");
		scores.SaveScore("Europe", "Flags", 2, 1, 120f, 0.6f, "01:00");
		scores.SaveScore("Europe", "Flags", 3, 1, 90f, 0.6f, "01:00");
		scores.SaveScore("Europe", "Flags", 1, 3, 150f, 0.9f, "00:40");
		scores.SaveScore("Europe", "Flags", 1, 2, 150f, 0.9f, "00:40");
		scores.SaveScore("Europe", "Flags", 4, 1, 60f, 0.1f, "01:00");
		// Scores from another group are kept apart and never enter the Europe list.
		scores.SaveScore("Asia", "Flags", 5, 1, 999f, 1f, "01:00");
		Restart();
		List<Score> top = Find<ScoreManager>().GetHighScores("Europe", "Flags");
		// Only each player's best score counts: player 1's 100 and 80 are dropped. The top three
		// are 150, 120 and 90, which leaves out player 4's 60.
		Assert.Equal(new[] { 150f, 120f, 90f }, top.Select(s => s.score));
		Assert.Equal(3, top[0].levelCode);
		Find<ScoreManager>().RemovePlayerScores(1);
		Restart();
		// Player 4's 60 was stored all along and rises into the top three once player 1 is gone.
		Assert.Equal(new[] { 120f, 90f, 60f }, Find<ScoreManager>().GetHighScores("Europe", "Flags").Select(s => s.score));
	}

	/// <summary>A file that the binder refuses or that holds another type, and a file cut short: the game starts afresh.</summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ScoreManager_And_PlayerManager_StartAfreshFromAFileOfAnotherType(bool refusedScores)
	{
		// The score file is a list of strings, or an empty list of scores.
		using (FileStream file = File.Create(Path.Combine(dataPath, "geoexpert-world-scores.dat")))
			new BinaryFormatter().Serialize(file, refusedScores ? new List<string> { "not scores" } : new List<Score>());
		// The users file holds strings, or a single zero byte that is not a complete stream.
		using (FileStream file = File.Create(Path.Combine(dataPath, "geoexpert-world-users.dat")))
			if (refusedScores) new BinaryFormatter().Serialize(file, new List<string> { "not players" }); else file.WriteByte(0);
		Start();
		Assert.Equal(GameData.instance.scoreGroups, At("Options Panel").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal("Player", TextAt("Player Panel/Name"));
		Find<ScoreManager>().SaveScore("Europe", "Flags", 1, 1, 100f, 0.5f, "01:00");
		Restart();
		// Saving still works after starting afresh, and the saved score survives a restart.
		Assert.Equal("100 pts", TextAt("Scores Panel/Flags/Score 1st/Score"));
	}

	[Fact]
	public void LeaderboardManager_ListsTheGroups_AndShowsTheChosenGroupsScores()
	{
		Start();
		Find<ScoreManager>().SaveScore("Europe", "Countries", 1, 2, 1234.6f, 0.75f, "");
		Find<ScoreManager>().SaveScore("North America", "Capitals", 1, 3, 500f, 1f, "02:05");
		Restart();
		Assert.Equal(GameData.instance.scoreGroups, At("Options Panel").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal("Player", TextAt("Scores Panel/Countries/Score 1st/Player Name"));
		// 1234.6 is rounded to 1,235. A 0.75 share is shown as 75 %, an empty time as "-", and
		// level 2 as "Medium".
		Assert.Equal("1,235 pts", TextAt("Scores Panel/Countries/Score 1st/Score"));
		Assert.Equal("75 %", TextAt("Scores Panel/Countries/Score 1st/Score %"));
		Assert.Equal("-", TextAt("Scores Panel/Countries/Score 1st/TimePlayed"));
		Assert.Equal("Medium", TextAt("Scores Panel/Countries/Score 1st/Level"));
		Assert.True(At("Scores Panel/Capitals/Not Played Text").activeSelf);
		Assert.False(At("Scores Panel/Capitals/Score Bars").activeSelf);
		// No sound plays while the panels are built.
		Assert.Equal("", Output());
		Input("North America Toggle.isOn true");
		// Choosing a group plays one click and swaps the shown scores: the Capitals score now
		// appears, with level 3 shown as "Expert".
		Assert.Equal("sound: click\n", Output());
		Assert.Equal("02:05", TextAt("Scores Panel/Capitals/Score 1st/TimePlayed"));
		Assert.Equal("Expert", TextAt("Scores Panel/Capitals/Score 1st/Level"));
		Assert.True(At("Scores Panel/Countries/Not Played Text").activeSelf);
		// The Scores Panel keeps six children; switching groups does not add more.
		Assert.Equal(6, At("Scores Panel").transform.childCount);
	}

	[Fact]
	public void LeaderboardManager_TranslatesGroupsAndModesWhereATermExists()
	{
		LocalizationManager.CurrentLanguage = "Spanish";
		Start();
		Assert.Equal("Europa", TextAt("Options Panel/Europe/scoreGTrans"));
		// Groups and modes without a Spanish term keep their English names.
		Assert.Equal("North America", TextAt("Options Panel/North America/scoreGTrans"));
		Assert.Equal("Países", TextAt("Scores Panel/Countries/Title"));
		Assert.Equal("Rivers", TextAt("Scores Panel/Rivers/Title"));
	}

	[Fact]
	public void LevelManager_LoadsTheSceneAfterTheLoadingPanel_AndQuits()
	{
		Start();
		Input("LevelManager LevelManager.LoadLevel Europe");
		Assert.True(At("Loading Panel").activeSelf);
		Engine.Run(0.25f);
		// The scene has not loaded yet 0.25 s after LoadLevel, while the loading panel shows.
		Assert.Equal("", Output());
		Engine.Run(0.1f);
		Assert.Equal("scene: Europe\n", Output());
		Assert.NotNull(At("Scroll View/Europe"));
		Input("LevelManager LevelManager.PrepareLevelToLoad Asia", "LevelManager LevelManager.LoadLevelRivers", "wait 0.5",
			"LevelManager LevelManager.PrepareLevelToLoad Africa", "LevelManager LevelManager.LoadLevelMountains", "wait 0.5",
			"LevelManager LevelManager.PrepareLevelToLoad Oceania", "LevelManager LevelManager.LoadLevelCountries", "wait 0.5");
		// A prepared level gets a mode suffix for rivers and mountains; countries use the bare
		// name.
		Assert.Equal("scene: Asia_Rivers\nscene: Africa_Mountains\nscene: Oceania\n", Output());
		Input("LevelManager LevelManager.QuitGame");
		// QuitGame sets the engine's quit flag.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FullVersionLabel_And_Panel_OnlyInLite_OpeningOnEveryThirdStart()
	{
		// The Lite edition is recognised from the asset's version name plus the " - World Lite"
		// suffix.
		string lite = MV_Runtime.GetAppVersionName() + " - World Lite";
		Start(GAME_VERSIONS.WORLD, lite, "Windows");
		Assert.NotNull(At("Full Version Label"));
		Assert.False(At<EMOpenCloseMotion>("Full Version Panel").isOpen);
		Restart(GAME_VERSIONS.WORLD, lite, "Windows");
		Assert.False(At<EMOpenCloseMotion>("Full Version Panel").isOpen);
		Restart(GAME_VERSIONS.WORLD, lite, "Windows");
		// The Full Version Panel opens only on the third start.
		Assert.True(At<EMOpenCloseMotion>("Full Version Panel").isOpen);
		Restart(GAME_VERSIONS.WORLD, "World Pro", "Windows");
		// In another edition, neither the label nor the panel exists.
		Assert.Null(At("Full Version Label"));
		Assert.Null(At("Full Version Panel"));
	}

	[Fact]
	public void MV_Runtime_ReadsTheAsset_OrAnswersItsFallbacks()
	{
		Start(GAME_VERSIONS.WORLD, "World Pro", "Windows");
		Assert.True(MV_Runtime.IsVersion("World Pro"));
		Assert.Equal("World Pro", MV_Runtime.GetAppVersionName());
		Assert.Equal("Windows", MV_Runtime.GetPlatformName());
		Engine.Reset();
		Start();
		// Without a version asset, the fallback name does not count as a version, and the platform
		// is "Unknown".
		Assert.False(MV_Runtime.IsVersion(MV_Runtime.GetAppVersionName()));
		Assert.NotEqual("World Pro", MV_Runtime.GetAppVersionName());
		Assert.Equal("Unknown", MV_Runtime.GetPlatformName());
	}

	[Fact]
	public void SendMail_OpensAMailtoUrlWithTheEscapedSubjectAndBody()
	{
		Start(GAME_VERSIONS.WORLD, "World Pro", "Windows");
		LocalizationManager.CurrentLanguage = "Spanish";
		Input("SendMail SendMail.EmailUs");
		string url = Output();
		// Spaces are escaped as %20, "ñ"-style letters as UTF-8 bytes, and newlines as %0A. The
		// Spanish body placeholder comes from the localisation.
		Assert.StartsWith("open: mailto:support@apps.example?subject=World%20Pro%20(Windows)%20v4.8.0&body=-%3E%20Escribe%20tu%20mensaje%20aqu%C3%AD%20%3C-%0A%0A", url);
		Assert.Contains("%0ADevice%3A%20" + WWW.EscapeURL(SystemInfo.deviceModel).Replace("+", "%20") + "%0AOS%3A%20", url);
		Assert.Contains("%0ALanguage%3A%20Spanish%0A", url);
		// A "+" would be read as a literal plus in mailto URLs, so none may remain.
		Assert.DoesNotContain("+", url);
	}

	[Fact]
	public void ShowInPlatform_ActiveOnlyWhereItsFlagIsSet()
	{
		Application.platform = RuntimePlatform.Android;
		Start();
		Assert.NotNull(At("Review Button"));
		Application.platform = RuntimePlatform.WindowsPlayer;
		Restart();
		// On Windows the review button is inactive, so At finds nothing.
		Assert.Null(At("Review Button"));
	}

	[Fact]
	public void PlayModes_RestoresTheSavedChoice_AndKeepsOneModeOn()
	{
		Start();
		Input("Q1 Toggle Toggle.isOn false", "Flag Toggle Toggle.isOn false", "Play Modes PlayModes.SavePlayModesSelection");
		Restart();
		// Only Q2 was left on, and that is what the restart restores.
		Assert.Equal(new[] { false, true, false }, new[] { IsOn("Q1 Toggle"), IsOn("Q2 Toggle"), IsOn("Flag Toggle") });
		Input("Q2 Toggle Toggle.isOn false");
		// Turning off the last mode that is on switches Q1 back on, so at least one mode stays on.
		Assert.True(IsOn("Q1 Toggle"));
	}

	[Fact]
	public void PlayModes_Disabled_DoesNothing()
	{
		Start();
		Input("Play Modes PlayModes.disabled true", "Q2 Toggle Toggle.isOn false", "Flag Toggle Toggle.isOn false", "Q1 Toggle Toggle.isOn false", "Play Modes PlayModes.SavePlayModesSelection");
		Assert.False(IsOn("Q1 Toggle"));
		// A disabled PlayModes lets every toggle go off and saves nothing.
		Assert.False(PlayerPrefs.HasKey(ConstantsGE.PP_Q1_SELECTED));
	}

	[Fact]
	public void CanvasScalerController_ScalesByWidthAlone()
	{
		Start();
		// A match value of 0 means the canvas scales by width only.
		Assert.Equal(0f, At<CanvasScaler>("Canvas").matchWidthOrHeight);
	}

	[Fact]
	public void Android_BackButtonExit_OneCopySurvives_AndEscapeSendsTheTaskBack()
	{
		Start();
		Engine.LoadScene("Europe");
		Assert.Equal(1, Count("Android_BackButtonExit"));
		Engine.LoadScene("Menu");
		Engine.Frame();
		// Returning to the menu must not add a second copy of the object.
		Assert.Equal(1, Count("Android_BackButtonExit"));
		// The empty line runs one more frame after the key press.
		Input("key Escape", "");
		Assert.Equal("android: com.unity3d.player.UnityPlayer.currentActivity\n" +
			"android: com.unity3d.player.UnityPlayer.currentActivity.moveTaskToBack(True)\n", Output());
	}
}
