/*
 * Drives map scenes through the test harness: each test starts the program, loads a map scene, and
 * then calls map components directly or sends touch input, advancing frames or seconds of game
 * time between steps. Assertions read positions, scales, colours, texts and spoken output from
 * named scene objects. The assertions then check the layouts, tweens, unit conversions, scoring
 * and saved player data that those components produce. The PlayerManager test also restarts the
 * engine on the same data folder, so its saved data must survive a shutdown.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : SceneTest
{
	/// <summary>
	/// Reads the sprite colour of the active object with this name; At returns null when nothing
	/// matches, so a missing section fails here.
	/// </summary>
	static Color ColorOf(string name) => At<SpriteRenderer>(name).color;

	/// <summary>
	/// Compares channel by channel with Near's default tolerance of 0.01, because tweened colours
	/// rarely land exactly on the target.
	/// </summary>
	static void SameColor(Color expected, Color actual)
	{
		Near(expected.r, actual.r);
		Near(expected.g, actual.g);
		Near(expected.b, actual.b);
		Near(expected.a, actual.a);
	}

	[Fact]
	public void ScaleCameraBiggerSize_FitsTheCameraToTheScreen()
	{
		Map("Europe");
		// 5.76 is half of the 11.52 world units that the default 1920x1080 screen shows
		// vertically, matching the rect height asserted in the next test.
		Near(5.76f, Camera.main.orthographicSize);
		Screen.width = 2048;
		Screen.height = 1536;
		// The camera size is recomputed only on a frame after the resolution changes; without this
		// frame the old size would still be read.
		Engine.Frame();
		Near(6.46f, Camera.main.orthographicSize);
	}

	[Fact]
	public void AdjustToScreen_SizesItsRectToWhatTheCameraSees()
	{
		Map("Europe");
		Engine.Frame();
		Vector2 size = ((RectTransform)At("Map Area").transform).sizeDelta;
		// 20.48 is 11.52 × 1920 / 1080, the visible world width at the default screen's aspect
		// ratio.
		Near(20.48f, size.x);
		Near(11.52f, size.y);
	}

	[Fact]
	public void PinchController_PinchZoomsAndPans_ThenRemoveZoomTweensBack()
	{
		Map("Europe");
		Transform map = At("Scroll View/Europe").transform;
		ScrollRect scroll = At<ScrollRect>("Scroll View");
		// The finger gap grows from 200 px to 400 px, so the map's scale doubles to 2.
		Input("touch 860,540 1060,540", "touch 760,540 1160,540");
		Near(2f, map.localScale.x);
		// Scrolling is switched off while two fingers are down, so the scroll view cannot fight
		// the pinch.
		Assert.False(scroll.horizontal || scroll.vertical);
		Input("touch 860,540 1260,540");
		// The midpoint moves from 960 to 1060, a 100 px shift; at 1080 px per 11.52 units (93.75
		// px per unit), 100 px is 1.0667 units.
		Near(1.0667f, map.position.x);
		// The empty "touch" line lifts every finger, and that is what turns scrolling back on.
		Input("touch 860,540", "touch");
		Assert.True(scroll.horizontal && scroll.vertical);
		Find<PinchController>().RemoveZoom();
		Input("touch 760,540 1160,540", "touch 560,540 1360,540");
		// RemoveZoom is expected to undo the later pinch: after one second the scale and position
		// tween back to 1 and 0.
		Engine.Run(1f);
		Near(1f, map.localScale.x);
		Near(0f, map.position.x);
	}

	[Fact]
	public void PinchController_ClampsTheZoomAndThePan()
	{
		Map("Europe");
		Transform map = At("Scroll View/Europe").transform;
		// The gap grows from 20 px to 1920 px, a factor of 96, but the scale stops at 7.
		Input("touch 950,540 970,540", "touch 0,540 1920,540");
		Near(7f, map.localScale.x);
		// Shrinking back to 20 px would give 7 / 96, but the scale cannot drop below 1.
		Input("touch 950,540 970,540");
		Near(1f, map.localScale.x);
		Input("touch 960,540", "touch 960,0");
		// A 540 px drag is 5.76 units, yet the map moves only 0.7 down and not sideways, so the
		// pan is clamped too.
		Near(-0.7f, map.position.y);
		Near(0f, map.position.x);
	}

	[Fact]
	public void InfoSectionManager_ShowsTheInfoFromThePointToTheCentre_ThenResets()
	{
		Map("Europe");
		InfoSectionManager info = Find<InfoSectionManager>();
		// The three flags choose which parts of the info section are active: Q1, Q2 and the flag.
		info.InitState(true, false, true);
		Assert.Equal((true, false, true), (At("InfoSection/IS_Q1").activeSelf, At("InfoSection/IS_Q2").activeSelf, At("InfoSection/IS_Flag").activeSelf));
		Transform section = At("InfoSection").transform;
		info.ShowInfo("Spain", "Madrid", null, new Vector2(1920f, 1080f));
		// The point (1920, 1080) is the top-right screen corner, and world x 10.24 is half the
		// 20.48-unit view width, so the section starts at that corner.
		Near(10.24f, section.position.x);
		Engine.Run(0.4f);
		// After 0.4 s the section is about halfway to the centre, at 5.12.
		Near(5.12f, section.position.x, 0.1f);
		Engine.Run(1.5f);
		Near(0f, section.position.x);
		// After 1.9 s in total the section sits at the centre, at double scale and half alpha.
		Near(2f, section.localScale.x, 0.2f);
		Near(0.5f, At<Text>("IS_Q1").color.a, 0.1f);
		Near(0.5f, At<Image>("IS_Flag").color.a, 0.1f);
		Engine.Run(0.2f);
		// About 0.2 s later everything is reset, with local x set to -50; the text set by ShowInfo
		// is kept.
		Assert.Equal((1f, -50f, 1f), (section.localScale.x, section.localPosition.x, At<Text>("IS_Q1").color.a));
		Assert.Equal("Spain", TextAt("IS_Q1"));
	}

	[Fact]
	public void DetailsSectionPanel_FillsACountry_AndSlidesDownAndUp()
	{
		Map("Europe");
		DetailsSectionPanel details = Find<DetailsSectionPanel>();
		details.UpdateData("Spain", "Madrid", false, "47000000", "505990", "", null, MAP_VERSIONS.POLITICAL);
		// Numbers are formatted with thousands separators. Density is 47000000 / 505990 = 92.89
		// people per km².
		Assert.Equal(new[] { "Spain", "Madrid", "47,000,000", "505,990 km²", "92.89 pop/km²" },
			new[] { "Title", "Capital", "Population", "Area", "Density" }.Select(name => TextAt("Details Panel/" + name)));
		// Kosovo-style disputed notes appear only when the disputed flag is true, so this Spain
		// update must leave the note absent.
		Assert.Null(At("Disputed Territory"));
		RectTransform panel = (RectTransform)At("Details Panel").transform;
		details.ShowHidePanel();
		Engine.Run(0.1f);
		// Each ShowHidePanel toggles the panel: 0.1 s later it sits at -314 px, and the next call
		// brings it back to 0.
		Assert.Equal(-314f, panel.anchoredPosition.y);
		details.ShowHidePanel();
		Engine.Run(0.1f);
		Assert.Equal(0f, panel.anchoredPosition.y);
	}

	[Fact]
	public void DetailsSectionPanel_MilesDashesRiverMouthsAndTheDisputedNote()
	{
		Map("Europe");
		DetailsSectionPanel details = Find<DetailsSectionPanel>();
		// With kilometres off, every measure is shown in imperial units.
		PlayerPrefs.SetInt(ConstantsGE.PP_KM_ON, 0);
		PlayerPrefs.SetInt(ConstantsGE.PP_DISPUTEDTERRITORY_ON, 1);
		details.UpdateData("Kosovo", "", true, "1800000", "10887", "", null, MAP_VERSIONS.POLITICAL);
		// An empty capital shows "-". 10887 km² is 4,203.49 mi², and 1800000 / 4203.49 gives
		// 428.22 people per mi².
		Assert.Equal(new[] { "-", "4,203.49 mi²", "428.22 pop/mi²" }, new[] { "Capital", "Area", "Density" }.Select(name => TextAt("Details Panel/" + name)));
		Assert.NotNull(At("Disputed Territory"));
		// For rivers, the population argument is read as length, the area argument as flow, and
		// the next string as the mouth. 1007 km is 625.72 mi, and a "-" flow stays "-".
		details.UpdateData("Tagus", "", false, "1007", "-", "Atlantic Ocean", null, MAP_VERSIONS.RIVERS);
		Assert.Equal(new[] { "625.72 mi", "-", "Atlantic Ocean" }, new[] { "Length", "Flow", "River Mouth" }.Select(name => TextAt("Details Panel/" + name)));
		details.UpdateData("Alps", "Mont Blanc", false, "4808", "", "", null, MAP_VERSIONS.MOUNTAINS);
		// For mountains, the capital argument is the peak, and 4808 m is 15,774.28 ft.
		Assert.Equal(("Mont Blanc", "15,774.28 ft"), (TextAt("Peak"), TextAt("Elevation")));
		PlayerPrefs.SetInt(ConstantsGE.PP_KM_ON, 1);
		PlayerPrefs.SetInt(ConstantsGE.PP_DISPUTEDTERRITORY_ON, 0);
		LocalizationManager.CurrentLanguage = "Spanish";
		details.UpdateData("Kosovo", "Pristina", true, "1800000", "10887", "", null, MAP_VERSIONS.POLITICAL);
		Assert.Null(At("Disputed Territory"));
		details.UpdateData("Tajo", "", false, "1007", "500", "Atlantic Ocean", null, MAP_VERSIONS.RIVERS);
		// A "-" length stays "-", and the flow gets the m³/s unit.
		details.UpdateData("Ebro", "", false, "-", "500", "Mediterranean Sea", null, MAP_VERSIONS.RIVERS);
		Assert.Equal(new[] { "-", "500 m³/s", "Mediterranean Sea" }, new[] { "Length", "Flow", "River Mouth" }.Select(name => TextAt("Details Panel/" + name)));
		details.UpdateData("Tajo", "", false, "1007", "500", "Atlantic Ocean", null, MAP_VERSIONS.RIVERS);
		// In Spanish the river mouth is translated, while the earlier Ebro mouth stayed in
		// English.
		Assert.Equal(("1,007 km", "Océano Atlántico"), (TextAt("Length"), TextAt("River Mouth")));
		details.UpdateData("Alps", "Mont Blanc", false, "4808", "", "", null, MAP_VERSIONS.MOUNTAINS);
		Assert.Equal("4,808 m", TextAt("Elevation"));
	}

	[Fact]
	public void ScorePanel_CountsPointsPercentAndTime()
	{
		Map("Europe");
		ScorePanel score = Find<ScorePanel>();
		score.InitScore();
		Assert.True(At<EMOpenCloseMotion>("Score Panel").isOpen);
		score.UpdateScore(0, 4f);
		// A code-0 answer at 4 s scores 68 points: the next test shows a code-0 answer at 10 s is
		// worth 50, so the extra 18 is the time bonus.
		Assert.Equal(("1", "68 pts", "100 %"), (TextAt("Green"), TextAt("Points"), TextAt("Percent")));
		score.UpdateScore(1, 12f);
		score.UpdateScore(2, 1f);
		// Each code adds to its own counter, and the "Game Over" texts show the same points and
		// percent. The two answers in between add 25 points, which brings the total from 68 to 93.
		Assert.Equal(new[] { "1", "1", "1", "93 pts", "50 %", "93 pts", "50 %" },
			new[] { "Green", "Yellow", "Red", "Points", "Percent", "Points Game Over", "Percent Game Over" }.Select(TextAt));
		score.StartTimer();
		Engine.Run(3.1f);
		Assert.Equal("00:03", TextAt("Time Played"));
		score.StopTimer();
		Engine.Run(2f);
		// StopTimer freezes the display: two more seconds change nothing.
		Assert.Equal("00:03", TextAt("Time Played"));
		score.timePlayed = 3599f;
		score.StartTimer();
		Engine.Run(1.1f);
		// The display switches to an hours format once the time reaches 3600 s.
		Assert.Equal("1:00:00", TextAt("Time Played"));
		// InitScore clears the counters and the points.
		score.InitScore();
		Assert.Equal(("0", "0 pts"), (TextAt("Green"), TextAt("Points")));
	}

	[Fact]
	public void ScorePanel_TimeBonusOnlyUnderTenSecondsAndAtMostOneFail()
	{
		Map("Europe");
		ScorePanel score = Find<ScorePanel>();
		score.InitScore();
		score.UpdateScore(1, 9f);
		// A code-1 answer at 9 s scores 28.
		Assert.Equal("28 pts", TextAt("Points"));
		score.UpdateScore(0, 10f);
		// At exactly 10 s there is no time bonus, so a code-0 answer adds only 50.
		Assert.Equal("78 pts", TextAt("Points"));
		score.UpdateScore(2, 0f);
		// A code-2 answer adds nothing, even at 0 s.
		Assert.Equal("78 pts", TextAt("Points"));
	}

	[Fact]
	public void Section_MarksTweenTheSpriteColour()
	{
		Map("Spain_Provinces", GAME_VERSIONS.SPAIN);
		var spain = new Section("ES", MAP_VERSIONS.POLITICAL, true);
		var france = new Section("FR", MAP_VERSIONS.POLITICAL, true);
		// Portugal is built with another map version than Spain and France, in a Spain-edition
		// scene.
		var portugal = new Section("PT", MAP_VERSIONS.SPAIN_PROVINCES, true);
		spain.MarkSection();
		Engine.Run(0.2f);
		// Marking tweens toward translucent dark blue; after 0.2 s the colour is already there.
		SameColor(new Color(0f, 0f, 0.5f, 0.25f), ColorOf("ES"));
		spain.MarkSectionOK(0);
		france.MarkSectionOK(2);
		portugal.MarkSectionStudyMode();
		Engine.Run(0.5f);
		SameColor(new Color(0f, 1f, 0f, 0.5f), ColorOf("ES"));
		SameColor(new Color(1f, 1f, 0f, 0.5f), ColorOf("FR"));
		SameColor(new Color(0f, 0f, 1f, 0.5f), ColorOf("PT"));
		Assert.True(portugal.isMarked);
		france.MarkSectionBlink();
		spain.MarkSectionWrong();
		portugal.UnmarkSection();
		Engine.Run(0.5f);
		// After a blink, France ends up red.
		SameColor(new Color(1f, 0f, 0f, 0.5f), ColorOf("FR"));
		// Portugal, unmarked after study mode, goes fully clear.
		SameColor(Color.clear, ColorOf("PT"));
		france.UnmarkSection(0.2f);
		Engine.Run(0.15f);
		// UnmarkSection(0.2f) waits: 0.15 s later France is still red, and 0.5 s after that it is
		// back to its yellow answer colour.
		SameColor(new Color(1f, 0f, 0f, 0.5f), ColorOf("FR"));
		Engine.Run(0.5f);
		SameColor(new Color(1f, 1f, 0f, 0.5f), ColorOf("FR"));
		spain.UnmarkSection();
		france.MarkSectionDisabled();
		portugal.MarkSectionDisabled();
		Engine.Run(0.5f);
		// Unmarking Spain after MarkSectionWrong leaves its red wrong-answer colour in place.
		SameColor(new Color(1f, 0f, 0f, 0.5f), ColorOf("ES"));
		// A disabled section turns grey at 0.7 alpha. The two sections' capital markers end
		// differently: white for France, dark translucent for Portugal.
		SameColor(new Color(0.3f, 0.3f, 0.3f, 0.7f), ColorOf("FR"));
		SameColor(Color.white, ColorOf("Capital FR"));
		SameColor(new Color(0f, 0f, 0f, 0.22f), ColorOf("Capital PT"));
		Assert.False(france.isEnabled);
	}

	[Fact]
	public void Section_ShowsItsInfoAndDetails()
	{
		Map("Europe");
		var spain = new Section("ES", MAP_VERSIONS.POLITICAL, true) { q1 = "Spain", q2 = "Madrid", data1 = "47000000", data2 = "505990" };
		spain.ShowInfo(new Vector2(960f, 540f));
		// The flag sprite is picked by the section code: "ES" gives "flagES".
		Assert.Equal(("Spain", "Madrid", "flagES"), (TextAt("IS_Q1"), TextAt("IS_Q2"), At<Image>("IS_Flag").sprite.name));
		Engine.Run(1f);
		spain.HideInfo();
		// HideInfo resets the section to local x -50 at once, with no wait.
		Assert.Equal(-50f, At("InfoSection").transform.localPosition.x);
		spain.UpdateDetailsSection();
		Assert.Equal(("Spain", "flagES"), (TextAt("Details Panel/Title"), At<Image>("Details Panel/Flag").sprite.name));
		// This COASTS section with false flags must not overwrite the panel, so the title stays
		// "Spain".
		new Section("FR", MAP_VERSIONS.COASTS, false) { q1 = "Côte d'Azur" }.UpdateDetailsSection();
		Assert.Equal("Spain", TextAt("Details Panel/Title"));
	}

	[Fact]
	public void Section_SpeaksWhenVoicesAreOn_SpanishWithItsSecondVoice()
	{
		Map("Europe");
		var spain = new Section("ES", MAP_VERSIONS.POLITICAL, true) { q1 = "Spain", q2 = "Madrid" };
		PlayerPrefs.SetInt(ConstantsGE.PP_VOICES_ON, 0);
		spain.SpeakInfo(true, true);
		// With voices off, nothing is spoken.
		Assert.Equal("", Output());
		PlayerPrefs.SetInt(ConstantsGE.PP_VOICES_ON, 1);
		spain.SpeakInfo(true, true);
		spain.SpeakInfo(false, true);
		spain.SpeakInfo(false, false);
		LocalizationManager.CurrentLanguage = "Spanish";
		spain.SpeakInfo(true, false);
		// The first flag speaks Q1 and the second speaks Q2, joined by "; " when both are set;
		// with both false nothing is spoken. In Spanish the voice is "Spanish (Mexico)".
		Assert.Equal("speak (English): Spain; Madrid\nspeak (English): Madrid\nspeak (Spanish (Mexico)): Spain\n", Output());
	}

	[Fact]
	public void Fps_ShowsTheFrameRateEveryHalfSecond()
	{
		// At 30 frames per second, frames are 1/30 s long.
		Time.deltaTime = 1f / 30f;
		Map("Europe");
		Engine.Run(0.4f);
		// No reading yet at 0.4 s; one appears after the half second has passed.
		Assert.Equal("", TextAt("FPS"));
		Engine.Run(0.15f);
		Assert.Equal("30.00 FPS", TextAt("FPS"));
	}

	[Fact]
	public void PlayerManager_KeepsRemovedSectionsPerSceneForTheCurrentPlayer()
	{
		Map("Europe");
		Find<PlayerManager>().SaveRemovedSections("Europe", new List<string> { "ES", "FR" });
		Find<PlayerManager>().SaveRemovedSections("Asia", new List<string> { "CN" });
		// Saving again for the same scene replaces its list: "CN" is gone.
		Find<PlayerManager>().SaveRemovedSections("Asia", new List<string> { "JP" });
		Engine.Shutdown();
		Engine.Reset();
		Map("Europe");
		// Shutdown and Reset end the program, so these lists must come back from storage.
		Assert.Equal(new[] { "ES", "FR" }, Find<PlayerManager>().GetRemovedSections("Europe").Keys);
		Assert.Equal(new[] { "JP" }, Find<PlayerManager>().GetRemovedSections("Asia").Keys);
	}
}
