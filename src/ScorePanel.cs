/*
 * Tracks a round's score. UpdateScore counts each answer as green, yellow or red by its number of
 * fails, recomputes points, percentage and a speed bonus, and refreshes the labels. Update
 * advances a whole-second play clock between StartTimer and StopTimer. InitScore resets the counts
 * and needs an EMOpenCloseMotion on the same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MyBox;
using I2.Loc;

public class ScorePanel : MonoBehaviour {

	public Text greenScoreLabel;
	public Text yellowScoreLabel;
	public Text redScoreLabel;
	public Text scorePointsLabel;
	public Text scorePercentLabel;
	public Text scorePointsGameOver;
	public Text scorePercentGameOver;
	public Text timePlayedLabel;

	[HideInInspector]
	public float greenScore;
	[HideInInspector]
	public float yellowScore;
	[HideInInspector]
	public float redScore;
	[HideInInspector]
	public float scorePoints;
	[HideInInspector]
	public float timeBonusScore;
	[HideInInspector]
	public float scorePercent;
	[HideInInspector]
	public float timePlayed;

	private float timer;
	private bool timerRunning;

	private float MAX_TIME_BONUS = 10f;

	public void InitScore() {
		this.gameObject.GetComponent<EMOpenCloseMotion> ().Open (false);
		greenScore = 0f;
		yellowScore = 0f;
		redScore = 0f;
		scorePoints = 0f;
		scorePercent = 0f;
		timeBonusScore = 0f;
		timePlayed = 0f;
		timerRunning = false;
		UpdateScoreLabels ();
	}

	void Update() {
		if (timerRunning) {
			timer += Time.deltaTime;
			// Time beyond one second is carried over, so a long frame is caught up one second per
			// frame. 125 s shows as 02:05 and 3725 s as 1:02:05.
			if (timer > 1f) {
				timePlayed++;
				TimeSpan time = TimeSpan.FromSeconds(timePlayed);
				if (time.Hours == 0)
					timePlayedLabel.text = string.Format ("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
				else
					timePlayedLabel.text = string.Format ("{0:D1}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
				timer -= 1f;
			}
		}
	}

	public void StartTimer() {
		timerRunning = true;
	}

	public void StopTimer() {
		timerRunning = false;
	}

	public void UpdateScore(int numberOfFails, float timeSpent) {		
		switch (numberOfFails) {
		case 0:
			greenScore++;
			break;
		case 1:
			yellowScore++;
			break;
		default:
			redScore++;
			break;
		}
		// Example: 3 green, 1 yellow and 1 red give 175 points and (3 + 0.5) / 5 = 0.7, shown as
		// 70%.
		scorePoints = greenScore * 50f + yellowScore * 25f;
		scorePercent = (greenScore + yellowScore / 2f) / (greenScore + yellowScore + redScore);

		// Only answers with at most one fail and under 10 s earn the bonus, at 3 points per second
		// left; 4 s spent adds 18.
		if (numberOfFails <= 1 && timeSpent < MAX_TIME_BONUS)
			timeBonusScore += (MAX_TIME_BONUS - timeSpent) * 3f;		

		UpdateScoreLabels ();
	}

	public void UpdateScoreLabels() {
		greenScoreLabel.text = greenScore.ToString ();
		yellowScoreLabel.text = yellowScore.ToString ();
		redScoreLabel.text = redScore.ToString ();
		// The displayed points include the time bonus, though scorePoints itself does not.
		scorePointsLabel.text = (scorePoints + timeBonusScore).ToString ("N0") + " " + LocalizationManager.GetTermTranslation ("pts");	
		scorePercentLabel.text = scorePercent.ToString ("P0");
		scorePointsGameOver.text = scorePointsLabel.text;
		scorePercentGameOver.text = scorePercentLabel.text;
	}
}
