/*
 * Animates a floating info card that holds two text lines and a flag. ShowInfo fills the card,
 * resets it, and places it at a screen point. It then runs one DOTween sequence that flies the
 * card to the world origin, waits, and enlarges it while fading its contents. When the sequence
 * ends, HideInfo restores the card. Start must run first, because it looks up the card and its
 * parts by object name; InitState chooses which parts are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class InfoSectionManager : MonoBehaviour {

	//public variables
	public float timeToMove = 0.8f;
	public float timeToWait = 1f;
	public float timeToScale = 0.2f;

	//private variables
	private DG.Tweening.Sequence showInfoSectionSequence;
	private GameObject infoSection;
	private Text infoSectionTextQ1;
	private Text infoSectionTextQ2;
	private Image infoSectionFlag;

	// Use this for initialization
	void Start () {
		DG.Tweening.DOTween.Init();

		infoSection = GameObject.Find("InfoSection");
		infoSectionTextQ1 = GameObject.Find("IS_Q1").GetComponent<Text>();
		infoSectionTextQ2 = GameObject.Find("IS_Q2").GetComponent<Text>();
		infoSectionFlag = GameObject.Find("IS_Flag").GetComponent<Image>();
	}

	public void InitState(bool showQ1, bool showQ2, bool showFlag){
		infoSectionTextQ1.gameObject.SetActive(showQ1);
		infoSectionTextQ2.gameObject.SetActive(showQ2);
		infoSectionFlag.gameObject.SetActive(showFlag);
	}

	#region Public...
	public void ShowInfo(string q1, string q2, Sprite flagSprite, Vector2 initPosition){
		infoSectionTextQ1.text = q1;
		infoSectionTextQ2.text = q2;
		infoSectionFlag.sprite = flagSprite;
		HideInfo();

		// The main camera converts the screen point, and the card keeps its own z so it stays on
		// its layer.
		Vector2 initPositionWorld = Camera.main.ScreenToWorldPoint(initPosition);
		infoSection.transform.position = new Vector3(initPositionWorld.x, initPositionWorld.y, infoSection.transform.position.z);

		showInfoSectionSequence = DG.Tweening.DOTween.Sequence();
		showInfoSectionSequence.Append(infoSection.transform.DOMove(new Vector3(0f, 0f, infoSection.transform.position.z), timeToMove, false));
		// SetDelay holds the scale back by timeToWait after the move ends.
		showInfoSectionSequence.Append(infoSection.transform.DOScale(new Vector3(3f, 3f, 3f), timeToScale).SetDelay(timeToWait));
		// The three fades are placed at timeToMove + timeToWait, which lines them up with the
		// start of the scale. With the defaults they run from 1.8 s to 2.0 s.
		showInfoSectionSequence.Insert(timeToMove + timeToWait, infoSectionTextQ1.DOFade(0f, timeToScale));
		showInfoSectionSequence.Insert(timeToMove + timeToWait, infoSectionTextQ2.DOFade(0f, timeToScale));
		// Insert returns the sequence, so OnComplete belongs to the whole sequence and resets the
		// card once everything has finished.
		showInfoSectionSequence.Insert(timeToMove + timeToWait, infoSectionFlag.DOFade(0f, timeToScale)).OnComplete(HideInfo);
	}

	public void HideInfo(){
		// The running sequence is stopped first so an old tween cannot overwrite the reset values
		// below. Passing false stops it without jumping to its end.
		showInfoSectionSequence.Kill(false);

		// The colors go back to opaque white because the fades leave alpha at 0.
		infoSectionTextQ1.color = Color.white;
		infoSectionTextQ2.color = Color.white;
		infoSectionFlag.color = Color.white;

		infoSection.transform.localScale = new Vector3(1f, 1f, 1f);
		infoSection.transform.localPosition = new Vector3(-50f, 0f, infoSection.transform.position.z);
	}
	#endregion
}
