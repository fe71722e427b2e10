/*
 * Shows a loading panel and then loads a scene asynchronously after a short pause. The scene name
 * is either passed to LoadLevel, or stored by PrepareLevelToLoad and then used as is or with a
 * "_Rivers" or "_Mountains" suffix.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelManager : MonoBehaviour {

	public GameObject loadingPanel;

	private string levelToLoad;

	// Use this for initialization
	void Start () {
		loadingPanel.SetActive (false);
	}

	public void LoadLevel(string levelName){
		loadingPanel.SetActive (true);

		levelToLoad = levelName;

		StartCoroutine("GoLevel");
	}

	public void PrepareLevelToLoad(string levelName){
		levelToLoad = levelName;
	}

	public void LoadLevelCountries(){
		loadingPanel.SetActive (true);

		StartCoroutine ("GoLevel");
	}

	public void LoadLevelRivers(){
		loadingPanel.SetActive (true);

		// The suffix is appended to the prepared name, e.g. "Europe" becomes "Europe_Rivers", so
		// PrepareLevelToLoad has to set the base name first.
		levelToLoad += "_Rivers";

		StartCoroutine("GoLevel");
	}

	public void LoadLevelMountains(){
		loadingPanel.SetActive (true);

		levelToLoad += "_Mountains";

		StartCoroutine("GoLevel");
	}

	private IEnumerator GoLevel(){
		// The 0.3 s pause gives the loading panel a chance to appear before loading starts.
		yield return new WaitForSeconds (0.3f);

		AsyncOperation async = SceneManager.LoadSceneAsync (levelToLoad);
		
		yield return async;
	}

	public void QuitGame(){
		Application.Quit ();
	}
}
