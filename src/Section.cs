/*
 * Wraps one map area identified by code. The constructor finds the area's sprite, capital marker
 * and optional flag by GameObject name, plus the shared info and details panels and the speech
 * audio source. The methods tint the area, show or speak its q1 and q2 texts, and push its data to
 * the details panel. baseColor records the last graded colour so a temporary highlight can be
 * undone.
 */
using UnityEngine;
using DG.Tweening;
using System;
using I2.Loc;
using Crosstales.RTVoice;
using Crosstales.RTVoice.Model;
using Crosstales.RTVoice.Model.Enum;

public class Section {
	public string code;
	public string q1;
	public string q2;
	public string data1;
	public string data2;
	public string data3;
	public bool isDisputed;
	public int level;
	public bool isMarked;
	public int	jsonIndex;

	private GameObject sectionSprite;
	private GameObject sectionCapitalSprite;
	private Sprite flagSprite;
	private InfoSectionManager infoSectionManager;
	private DetailsSectionPanel detailsSectionPanel;

	public bool isEnabled = true;

	private Color COLOR_MARKED = new Color (0f, 0f, 1f, 0.5f);
	private Color COLOR_GREEN = new Color (0f, 1f, 0f, 0.5f);
	private Color COLOR_YELLOW = new Color (1f, 1f, 0f, 0.5f);
	private Color COLOR_RED = new Color (1f, 0f, 0f, 0.5f);
	private Color COLOR_DISABLED = new Color (0.3f, 0.3f, 0.3f, 0.7f);
	private Color COLOR_CAPITAL_DISABLED = new Color (0f, 0f, 0f, 0.22f);
	private Color baseColor = Color.clear;

	private AudioSource audioSourceRTVoice;

	private MAP_VERSIONS mapVersion;
	private bool hasFlag;

	public Section(string newCode, MAP_VERSIONS mapVersionIn, bool hasFlagIn) {
		code = newCode;
		mapVersion = mapVersionIn;
		hasFlag = hasFlagIn;

		// Lookups by name find only active objects. A missing capital or flag is only logged, but
		// a missing "Audio Source RTVoice" object makes the constructor throw.
		sectionSprite = GameObject.Find (code);
		sectionCapitalSprite = GameObject.Find ("Capital " + code);
		if (sectionCapitalSprite == null) {
			Debug.LogError ("ERROR in " + code + ": no gameobject for capital found");
		}
		if (hasFlag) {
			flagSprite = GameObject.Find ("flag" + code)
				?.GetComponent<SpriteRenderer> ().sprite;
			if (flagSprite == null) {
				Debug.LogError ("ERROR in " + code + ": no gameobject for flag found");
			}
		}
		// Mountain-system and coast maps get no details panel, and UpdateDetailsSection skips them
		// too.
		if (mapVersion != MAP_VERSIONS.MOUNTAINS_SYSTEMS && mapVersion != MAP_VERSIONS.COASTS) {
			detailsSectionPanel = (DetailsSectionPanel)UnityEngine.Object.FindObjectOfType (typeof(DetailsSectionPanel));			
		}
		infoSectionManager = (InfoSectionManager)UnityEngine.Object.FindObjectOfType (typeof(InfoSectionManager));

		audioSourceRTVoice = GameObject.Find ("Audio Source RTVoice")
			.GetComponent<AudioSource> ();
	}

	/// <summary>
	/// This is a temporary highlight: baseColor is untouched, so UnmarkSection returns to clear or
	/// to an earlier grade.
	/// </summary>
	public void MarkSection() {
		ChangeColor (COLOR_MARKED);		
	}

	public void MarkSectionStudyMode() {
		ChangeColor (COLOR_MARKED);
		isMarked = true;
	}

	public void UnmarkSection(float delay = 0f) {
		ChangeColor (baseColor, delay);				
	}

	/// <summary>
	/// Grading sets baseColor, so later unmarking fades back to green or yellow instead of clear.
	/// </summary>
	public void MarkSectionOK(int numberOfFails) {
		if (numberOfFails == 0) {
			ChangeColor (COLOR_GREEN);
			baseColor = COLOR_GREEN;
		} else {
			ChangeColor (COLOR_YELLOW);
			baseColor = COLOR_YELLOW;
		}		
		isMarked = true;
	}

	public void MarkSectionDisabled() {		
		ChangeColor (COLOR_DISABLED);
		// Spain province maps also grey out the capital marker and any 'a' or 'b' capital
		// variants.
		if (mapVersion == MAP_VERSIONS.SPAIN_PROVINCES) {
			sectionCapitalSprite.GetComponent<SpriteRenderer> ().DOColor (COLOR_CAPITAL_DISABLED, 0.4f);
			GameObject capitalADisabled = GameObject.Find ("Capital " + code + "a");
			if (capitalADisabled != null)
				capitalADisabled.GetComponent<SpriteRenderer> ().DOColor (COLOR_CAPITAL_DISABLED, 0.4f);
			GameObject capitalBDisabled = GameObject.Find ("Capital " + code + "b");
			if (capitalBDisabled != null)
				capitalBDisabled.GetComponent<SpriteRenderer> ().DOColor (COLOR_CAPITAL_DISABLED, 0.4f);				
		}
		isEnabled = false;
	}

	public void MarkSectionWrong() {
		ChangeColor (COLOR_RED);
		baseColor = COLOR_RED;		
		isMarked = true;
	}

	/// <summary>
	/// Flashes red without touching baseColor or isMarked, so a following UnmarkSection restores
	/// the previous look.
	/// </summary>
	public void MarkSectionBlink() {
		ChangeColor (COLOR_RED);
	}

	public void ShowInfo(Vector2 initPosition) {
		infoSectionManager.ShowInfo (q1, q2, flagSprite, initPosition);		
	}

	public void SpeakInfo(bool showQ1, bool showQ2) {
		// Speaks only when the voices preference is exactly 1. The text is q1, q2, or both joined
		// by "; ". Nothing is spoken if neither is selected or no voice exists for the current
		// language.
		if (PlayerPrefs.GetInt (ConstantsGE.PP_VOICES_ON) == 1) {
			string textToSpeak = string.Empty;
			if (showQ1 && showQ2) {
				textToSpeak = q1 + "; " + q2;
			} else if (showQ1) {
				textToSpeak = q1;
			} else if (showQ2) {
				textToSpeak = q2;				
			}
			if (textToSpeak != string.Empty) {
				string cultureCode = LocalizationManager.CurrentLanguageCode;
				int culturePos = 0;
				// The first voice for Spanish is from Spain. The second one is from Latin America
				if (cultureCode == "es" && Speaker.VoicesForCulture (cultureCode).Count > 1)
					culturePos = 1;
				Voice voice = Speaker.VoiceForCulture (cultureCode, culturePos);
				if (voice != null) {
					float pitch = 1f;
					Speaker.Speak (textToSpeak, audioSourceRTVoice, voice, true, pitch);						
				}
			}
		}
	}

	public void HideInfo() {
		infoSectionManager.HideInfo ();
	}

	public void UpdateDetailsSection() {
		if (mapVersion != MAP_VERSIONS.MOUNTAINS_SYSTEMS && mapVersion != MAP_VERSIONS.COASTS) {
			if (detailsSectionPanel == null)
				detailsSectionPanel = (DetailsSectionPanel)UnityEngine.Object.FindObjectOfType (typeof(DetailsSectionPanel));
			detailsSectionPanel.UpdateData (q1, q2, isDisputed, data1, data2, data3, flagSprite, mapVersion);
		}
	}

	/// <summary>
	/// Each colour change is a 0.4 s tween on the area sprite, started after the optional delay in
	/// seconds.
	/// </summary>
	public void ChangeColor(Color color, float delay = 0f) {		
		sectionSprite.GetComponent<SpriteRenderer> ().DOColor (color, 0.4f)
			.SetDelay(delay);
	}
}
