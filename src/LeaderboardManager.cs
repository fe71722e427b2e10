/*
 * Builds the leaderboard screen: one toggle per score group from GameData and, for the selected
 * group, one entry per play mode. Each entry shows the stored high scores with player, points,
 * percentage, time and level. Selecting a toggle calls OptionChanged, which rebuilds the score
 * panel. ScoreManager, PlayerManager and AudioController are found in the scene at Start, before
 * the panels are filled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour {

	public GameObject scoresPanel;
	public GameObject scoreTemplate;

	public GameObject optionsPanel;
	public GameObject optionTemplate;

	private ScoreManager scoreManager;
	private PlayerManager playerManager;
	private AudioController audioController;


	/// <summary>
	/// Keeps the click sound quiet for the first selection only; every later selection plays it.
	/// </summary>
	private bool firstSelection = true;



	// Use this for initialization
	void Start () {

		scoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));

		playerManager = (PlayerManager)FindObjectOfType(typeof(PlayerManager));

		audioController = (AudioController)FindObjectOfType(typeof(AudioController));

		FillOptionsPanel ();
	}

	private void FillOptionsPanel(){
		int i = 0;
		foreach (string scoreGroup in GameData.instance.scoreGroups) {

			GameObject option = Instantiate (optionTemplate);
			option.name = scoreGroup;

			option.transform.Find ("scoreG").GetComponent<Text> ().text = scoreGroup;

			string translation;
			// When the localization has no term for the group name, the raw name is shown instead.
			if (!I2.Loc.LocalizationManager.TryGetTranslation (scoreGroup, out translation)) {
				translation = scoreGroup;
			}
			option.transform.Find ("scoreGTrans").GetComponent<Text> ().text = translation;

			option.transform.SetParent (optionsPanel.transform, false);

			// The first group is switched on and its scores are shown, so the screen does not open
			// empty when at least one group exists.
			if (i == 0) {
				option.GetComponent<Toggle> ().isOn = true;
				FillScoresPanel (scoreGroup);
			}

			i++;
		}
	}

	public void OptionChanged(GameObject option){
		if (option.GetComponent<Toggle> ().isOn) {



			FillScoresPanel (option.transform.Find ("scoreG").GetComponent<Text> ().text);


			if (!firstSelection) {
				audioController.PlayButtonClick ();
			} else {
				firstSelection = false;
			}
		}
	}

	private void FillScoresPanel(string scoreGroup){
		//primero limpiar lo que hay y llenarlo con lo nuevo:

		foreach (Transform child in scoresPanel.transform) {
			// Old entries are destroyed before new ones are added; Unity removes them at the end
			// of the frame.
			Destroy(child.gameObject);
		}

		// The dictionary indexer throws if the group is not a key in scoreGroupDataDict.
		ScoreGroupData data = GameData.instance.scoreGroupDataDict [scoreGroup];
		foreach (string playMode in data.playModes) {

			GameObject scoreItem = Instantiate (scoreTemplate);
			scoreItem.name = playMode;

			string translation;
			if (!I2.Loc.LocalizationManager.TryGetTranslation (playMode, out translation)) {
				translation = playMode;
			}
			scoreItem.transform.Find ("Title").GetComponent<Text> ().text = translation;

			scoreItem.transform.SetParent (scoresPanel.transform, false);

			//si hay highscores:
			List<Score> scores = scoreManager.GetHighScores (scoreGroup, playMode);
			if (scores.Count > 0) {

				int i = 1;

				foreach (Score score in scores) {

					Transform panel;
					// Scores fill the slots in list order. A fourth or later score also lands in
					// "Score 3rd" and replaces what is there.
					if (i == 1) {
						panel = scoreItem.transform.Find ("Score 1st");
					} else if (i == 2) {
						panel = scoreItem.transform.Find ("Score 2nd");
					} else {
						panel = scoreItem.transform.Find ("Score 3rd");
					}

					FillScore (score, panel);

					i++;
				}
			} else { //si no, poner el texto de como no habia jugado en formato lindo
				// When this mode has no scores, the bars are hidden and the not-played text is
				// shown.
				scoreItem.transform.Find ("Score Bars").gameObject.SetActive (false);
				scoreItem.transform.Find ("Not Played Text").gameObject.SetActive (true);

			}
		}
	}

	private void FillScore(Score score, Transform panel){
		Player player = playerManager.GetPlayerWithID (score.playerID);

		panel.Find ("Player Name").GetComponent<Text> ().text = player.name;
		// N0 adds group separators and no decimals, e.g. 12345 becomes "12,345" under an English
		// culture; the translated "pts" follows.
		panel.Find ("Score").GetComponent<Text> ().text = score.score.ToString("N0") + " " + I2.Loc.LocalizationManager.GetTermTranslation ("pts");
		// P0 turns a fraction into a whole percentage, e.g. 0.856 shows as about 86 %.
		panel.Find ("Score %").GetComponent<Text> ().text = score.percentFound.ToString("P0");
		// An empty or null time shows as "-".
		panel.Find ("TimePlayed").GetComponent<Text> ().text = (string.IsNullOrEmpty (score.timePlayed))? "-" : score.timePlayed;
		panel.Find("Level").GetComponent<Text>().text = 
			I2.Loc.LocalizationManager.GetTermTranslation (ConstantsGE.LevelName (score.levelCode));
	}

}
