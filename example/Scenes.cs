/*
 * The scenes that Unity would load, built as GameObjects with the game's components and the
 * inspector values and references that the scripts expect. Art is blank placeholders.
 */
using System;
using System.Collections.Generic;
using Crosstales.RTVoice;
using Crosstales.RTVoice.Model;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Common reads this each time a scene is built, so every GameData gets the edition that Start
	/// was given; WORLD applies only if Start is never called.
	/// </summary>
	public static GAME_VERSIONS edition = GAME_VERSIONS.WORLD;
	/// <summary>The placeholder sections of every map: objects CODE, "Capital CODE" and "flagCODE".</summary>
	public static readonly string[] sectionCodes = { "ES", "FR", "PT" };

	/// <summary>Registers the MV_AllData asset when a version name is given, as a build holds it, then loads the menu.</summary>
	public static void Start(GAME_VERSIONS gameVersion, string appVersionName = null, string platformName = null)
	{
		// This is set before Engine.LoadScene below, because loading runs the scene loader, which
		// calls Common, which reads edition.
		edition = gameVersion;
		// Without a version name, no asset is registered under "MV_AllData". A platform name given
		// alone is dropped, and a missing platform name is stored as null.
		if (appVersionName != null)
		{
			MV_AllData data = ScriptableObject.CreateInstance<MV_AllData>();
			data.activeVersion = appVersionName;
			data.activePlatform = platformName;
			Resources.Register("MV_AllData", data);
		}
		// The loader must be in place before the first load, since Engine.LoadScene hands each
		// scene name to SceneManager.sceneLoader.
		SceneManager.sceneLoader = name =>
		{
			// Any name but "Menu" builds a map. A misspelled scene name still gives a map, with
			// the placeholder map object named after it.
			if (name == "Menu") BuildMenu();
			else BuildMap(name);
		};
		// LoadScene destroys the current non-persistent roots, runs the loader above, and only
		// then awakes the new behaviours. So every object built here exists before any Awake runs.
		Engine.LoadScene("Menu");
	}

	/// <summary>
	/// A null parent leaves the object where the GameObject constructor puts it. SetParent with
	/// false keeps the local position rather than the world position.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// Each call makes a new object holding T and returns the component, not the object. Callers
	/// that need the object use .gameObject, as LevelManager's loading panel does.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component => Obj(name, parent, typeof(T)).GetComponent<T>();

	/// <summary>
	/// The text defaults to empty, so a label built without text shows as "" in Host.Show.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A toggle on the object, wired as a scene wires it: to a method of target, with the object itself as argument.</summary>
	static Toggle Wire(GameObject go, Component target, string method, bool isOn = false)
	{
		Toggle toggle = go.AddComponent<Toggle>();
		// isOn is set before the listener is added, so giving the starting value never calls the
		// target method while the scene is being built.
		toggle.isOn = isOn;
		// The group is taken from the parent's ToggleGroup, if any. A prefab template has no
		// parent and gets null here, so the callers that wire templates set the group afterwards.
		toggle.group = go.transform.parent?.gameObject.GetComponent<ToggleGroup>();
		toggle.onValueChanged.AddPersistentListener(target, method, go);
		return toggle;
	}

	/// <summary>
	/// This makes a fresh empty object under the parent and wires a toggle on it.
	/// </summary>
	static Toggle Toggle(string name, GameObject parent, Component target, string method, bool isOn = false) =>
		Wire(Obj(name, parent), target, method, isOn);

	/// <summary>
	/// The sprite gets the object's name. That name is what Host.Show prints for an Image and what
	/// Host.Convert matches when a Sprite argument is given by object name.
	/// </summary>
	static Sprite Blank(string name, int width = 100, int height = 100)
	{
		Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// Each call makes its own blank 100×100 sprite, named like the object and tinted with the
	/// given color.
	/// </summary>
	static SpriteRenderer SpriteObject(string name, GameObject parent, Color color)
	{
		SpriteRenderer renderer = Add<SpriteRenderer>(name, parent);
		renderer.sprite = Blank(name);
		renderer.color = color;
		return renderer;
	}

	/// <summary>What both kinds of scene hold: GameData, ScoreManager, AudioController and LevelManager.</summary>
	static void Common()
	{
		// All four managers are created as root objects, whatever the scene.
		Add<GameData>("GameData", null).gameVersion = edition;
		Add<ScoreManager>("ScoreManager", null);
		// The AudioSource and AudioController are on the same object before anything wakes, since
		// LoadScene awakes behaviours only after the loader returns.
		AudioController audio = Obj("AudioController", null, typeof(AudioSource), typeof(AudioController)).GetComponent<AudioController>();
		// Each clip is one mono sample at 44100 Hz: just enough for a clip to exist.
		audio.soundButtonClick = AudioClip.Create("click", 1, 1, 44100, false);
		audio.soundButtonClick2 = AudioClip.Create("click2", 1, 1, 44100, false);
		audio.soundFound = AudioClip.Create("found", 1, 1, 44100, false);
		audio.soundNotFound = AudioClip.Create("not found", 1, 1, 44100, false);
		audio.soundWrong = AudioClip.Create("wrong", 1, 1, 44100, false);
		audio.soundWindowShow = AudioClip.Create("window show", 1, 1, 44100, false);
		audio.soundWindowHide = AudioClip.Create("window hide", 1, 1, 44100, false);
		// The loading panel is its own root label with the text "Loading...". It is active from
		// the start, so Host.Show lists it.
		Add<LevelManager>("LevelManager", null).loadingPanel = Label("Loading Panel", null, "Loading...").gameObject;
	}

	static void BuildMenu()
	{
		Common();
		Add<SendMail>("SendMail", null);
		GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(CanvasScaler), typeof(CanvasScalerController));
		// 0.5 weighs the screen's width and height equally when the canvas scales.
		canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
		Add<Android_BackButtonExit>("Android_BackButtonExit", null);
		ShowInPlatform review = Add<ShowInPlatform>("Review Button", canvas);
		review.iOS = review.android = true;
		Label("Full Version Label", canvas, "Lite").gameObject.AddComponent<FullVersionLabel>();
		// EMOpenCloseMotion starts with isOpen false. Host.Show therefore hides this panel and its
		// "Text" child until something opens it.
		GameObject fullVersion = Obj("Full Version Panel", canvas, typeof(EMOpenCloseMotion), typeof(FullVersionPanel));
		Label("Text", fullVersion, "Get the full version");

		GameObject settings = Obj("Panel Settings", canvas);
		Configuration configuration = Add<Configuration>("Configuration", settings);
		// These five toggles share no ToggleGroup, so each switches on its own. All start off and
		// call configuration.OptionChanged with their own object.
		foreach (string name in new[] { "soundsON_GO", "infoWhenFailON_GO", "basicStudyModeON_GO", "voicesON_GO", "disputedTerritoryON_GO" })
			Toggle(name, settings, configuration, "OptionChanged");
		GameObject units = Obj("Panel Units", settings, typeof(ToggleGroup));
		// With allowSwitchOff, the group can hold neither km nor mi switched on. km starts on.
		units.GetComponent<ToggleGroup>().allowSwitchOff = true;
		Toggle("kmON_GO", units, configuration, "OptionChanged", true);
		Toggle("miON_GO", units, configuration, "OptionChanged");
		GameObject languages = Obj("Panel Languages", settings, typeof(ToggleGroup));
		// Language toggles are not wired through Wire. They get a runtime listener that sets the
		// language only when turned on, so the toggle the group turns off changes nothing. Each
		// lambda captures its own loop variable, so "English" sets English. None starts on.
		foreach (string language in LocalizationManager.GetAllLanguages())
		{
			Toggle toggle = Add<Toggle>(language, languages);
			toggle.group = languages.GetComponent<ToggleGroup>();
			toggle.onValueChanged.AddListener(on => { if (on) LocalizationManager.CurrentLanguage = language; });
		}

		GameObject players = Obj("Players", canvas);
		PlayerManager playerManager = Add<PlayerManager>("PlayerManager", players);
		playerManager.playerPanel = Obj("Player Panel", players);
		Label("Name", playerManager.playerPanel);
		Add<Image>("Avatar", Obj("Mask", playerManager.playerPanel));
		playerManager.playersPanel = Obj("Players Panel", players, typeof(ToggleGroup));
		// AsPrefab takes the template out of the scene's roots. Neither it nor the children added
		// after it below wake, run or appear in Host.Show; only copies made by Instantiate do.
		GameObject item = Engine.AsPrefab(Obj("Player Item", null));
		// The template has no parent, so Wire leaves its group null. It is set here to the players
		// panel's group instead.
		Wire(item, playerManager, "PlayerSelected").group = playerManager.playersPanel.GetComponent<ToggleGroup>();
		Label("ID", item);
		Label("Name", item);
		Add<Image>("Avatar", item);
		Obj("Edit Player Button", item);
		playerManager.playerItemTemplate = item;
		// This panel is closed at first, which hides the name field, the edit avatar and the four
		// avatar choices from Host.Show.
		playerManager.editPlayerPanel = Obj("Edit Player Panel", players, typeof(EMOpenCloseMotion));
		playerManager.editPlayerName = Add<InputField>("Name Input", playerManager.editPlayerPanel);
		playerManager.editPlayerAvatar = Add<Image>("Edit Avatar", playerManager.editPlayerPanel);
		// The loop runs from i = 1 to 4, giving "Avatar_01" to "Avatar_04". Each sprite is named
		// like its object, so an avatar can be passed by that object's name.
		for (int i = 1; i <= 4; i++)
			Add<Image>("Avatar_0" + i, playerManager.editPlayerPanel).sprite = Blank("Avatar_0" + i);

		GameObject board = Obj("Leaderboard", canvas);
		LeaderboardManager leaderboard = Add<LeaderboardManager>("LeaderboardManager", board);
		leaderboard.optionsPanel = Obj("Options Panel", board, typeof(ToggleGroup));
		leaderboard.scoresPanel = Obj("Scores Panel", board);
		leaderboard.optionTemplate = Engine.AsPrefab(Obj("Option", null));
		// As with the player item, the template has no parent, so its group is set to the options
		// panel's group here.
		Wire(leaderboard.optionTemplate, leaderboard, "OptionChanged").group = leaderboard.optionsPanel.GetComponent<ToggleGroup>();
		Label("scoreG", leaderboard.optionTemplate);
		Label("scoreGTrans", leaderboard.optionTemplate);
		leaderboard.scoreTemplate = Engine.AsPrefab(Obj("Score Item", null));
		Label("Title", leaderboard.scoreTemplate);
		Add<Image>("Score Bars", leaderboard.scoreTemplate);
		// Three place objects with five labels each give fifteen labels on every score item.
		foreach (string place in new[] { "Score 1st", "Score 2nd", "Score 3rd" })
		{
			GameObject score = Obj(place, leaderboard.scoreTemplate);
			foreach (string field in new[] { "Player Name", "Score", "Score %", "TimePlayed", "Level" }) Label(field, score);
		}
		// Made inactive, so Engine.Objects(true) skips it and Host.Show lists it only once
		// something activates it.
		Label("Not Played Text", leaderboard.scoreTemplate, "Not played yet").gameObject.SetActive(false);

		GameObject moreApps = Obj("More Apps", canvas);
		MoreAppsPanel moreAppsPanel = Add<MoreAppsPanel>("MoreAppsPanel", moreApps);
		moreAppsPanel.source = MORE_APPS_SOURCE.WEB;
		moreAppsPanel.panelApps = Obj("Apps Panel", moreApps);
		moreAppsPanel.appGroupTemplate = Engine.AsPrefab(Obj("App Group", null));
		Label("Title", moreAppsPanel.appGroupTemplate);
		Obj("Apps", moreAppsPanel.appGroupTemplate);
		moreAppsPanel.appTemplate = Engine.AsPrefab(Obj("App", null, typeof(AppStore)));
		Label("App Name", moreAppsPanel.appTemplate);
		Label("App Info", moreAppsPanel.appTemplate);
		// Icon sets the sprite through GetComponent<Image> on its own object, so the Image must
		// sit on the same object as Icon.
		Obj("Icon", moreAppsPanel.appTemplate, typeof(Image), typeof(Icon));

		GameObject modes = Obj("Play Modes", canvas);
		PlayModes playModes = modes.AddComponent<PlayModes>();
		// The three play-mode toggles start on. Because isOn is set before wiring, PlayModeChanged
		// is not called while building.
		playModes.showQ1 = Toggle("Q1 Toggle", modes, playModes, "PlayModeChanged", true);
		playModes.showQ2 = Toggle("Q2 Toggle", modes, playModes, "PlayModeChanged", true);
		playModes.showFlag = Toggle("Flag Toggle", modes, playModes, "PlayModeChanged", true);
		Add<Initialization>("Initialization", null);
	}

	static void BuildMap(string name)
	{
		Common();
		// In a map, PlayerManager is a bare root with none of the panels and templates the menu
		// gives it.
		Add<PlayerManager>("PlayerManager", null);
		Input.touchSupported = true;
		// The voice list is replaced on every map load with these three entries.
		Speaker.Voices = new List<Voice> { new Voice("English", "en-US"), new Voice("Spanish (Spain)", "es-ES"), new Voice("Spanish (Mexico)", "es-MX") };

		GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(ScaleCameraBiggerSize));
		camera.tag = "MainCamera";
		// The camera sits 10 units back along z from the map, which keeps its default position.
		camera.transform.position = new Vector3(0f, 0f, -10f);
		GameObject scrollView = Obj("Scroll View", null, typeof(RectTransform), typeof(ScrollRect));
		scrollView.tag = "ScrollView";
		// The map object takes the scene's name and a 2048×1292 blank sprite, and sits under the
		// scroll view.
		GameObject map = Obj(name, scrollView, typeof(SpriteRenderer), typeof(PinchController));
		map.tag = "Map";
		map.GetComponent<SpriteRenderer>().sprite = Blank(name, 2048, 1292);
		// Each code gives three objects. For "ES", these are "ES", a clear child of the map;
		// "Capital ES", a white child; and "flagES", a white root object outside the map.
		foreach (string code in sectionCodes)
		{
			SpriteObject(code, map, Color.clear);
			SpriteObject("Capital " + code, map, Color.white);
			SpriteObject("flag" + code, null, Color.white);
		}
		Obj("Map Area", null, typeof(RectTransform), typeof(AdjustToScreen));
		Obj("FPS", null, typeof(Text), typeof(fps));
		Obj("Audio Source RTVoice", null, typeof(AudioSource));

		Add<InfoSectionManager>("InfoSectionManager", null);
		GameObject info = Obj("InfoSection", null);
		Label("IS_Q1", info);
		Label("IS_Q2", info);
		Add<Image>("IS_Flag", info);

		// Its RectTransform is sized to 400×400 on the next line.
		GameObject detailsPanel = Obj("Details Panel", null, typeof(RectTransform), typeof(DetailsSectionPanel));
		((RectTransform)detailsPanel.transform).sizeDelta = new Vector2(400f, 400f);
		DetailsSectionPanel details = detailsPanel.GetComponent<DetailsSectionPanel>();
		details.title = Label("Title", detailsPanel);
		details.capital = Label("Capital", detailsPanel);
		details.area = Label("Area", detailsPanel);
		details.population = Label("Population", detailsPanel);
		details.density = Label("Density", detailsPanel);
		details.flag = Add<Image>("Flag", detailsPanel);
		// Unlike the other detail fields, this one holds the label's object rather than the Text,
		// and its text is fixed.
		details.disputedTerritory = Label("Disputed Territory", detailsPanel, "Disputed territory").gameObject;
		details.length = Label("Length", detailsPanel);
		details.flow = Label("Flow", detailsPanel);
		details.riverMouth = Label("River Mouth", detailsPanel);
		details.peak = Label("Peak", detailsPanel);
		details.elevation = Label("Elevation", detailsPanel);

		// The score panel starts closed, so Host.Show hides all its labels until it is opened.
		GameObject scorePanelObject = Obj("Score Panel", null, typeof(EMOpenCloseMotion), typeof(ScorePanel));
		ScorePanel scorePanel = scorePanelObject.GetComponent<ScorePanel>();
		scorePanel.greenScoreLabel = Label("Green", scorePanelObject);
		scorePanel.yellowScoreLabel = Label("Yellow", scorePanelObject);
		scorePanel.redScoreLabel = Label("Red", scorePanelObject);
		scorePanel.scorePointsLabel = Label("Points", scorePanelObject);
		scorePanel.scorePercentLabel = Label("Percent", scorePanelObject);
		scorePanel.scorePointsGameOver = Label("Points Game Over", scorePanelObject);
		scorePanel.scorePercentGameOver = Label("Percent Game Over", scorePanelObject);
		// Time played is the only score label given a starting text; the rest start empty.
		scorePanel.timePlayedLabel = Label("Time Played", scorePanelObject, "00:00");
	}
}
