/*
 * Fills a panel with groups of app entries read from JSON. The JSON comes either from a Resources
 * text asset or from a URL, both named by GameData.instance.moreAppsLink. Each group has a title
 * and a product list. Each product gets a name, details, a store link, and an icon loaded from its
 * image URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MoreAppsPanel : MonoBehaviour {

	public MORE_APPS_SOURCE source;

	public GameObject panelApps;
	public GameObject appGroupTemplate;

	public GameObject appTemplate;


	// Use this for initialization
	void Start () {
		StartCoroutine ("RefreshJSONData");
	}

	private IEnumerator RefreshJSONData(){
		string moreAppsJSON;

		if (source == MORE_APPS_SOURCE.RESOURCES) {
			moreAppsJSON = (Resources.Load (GameData.instance.moreAppsLink) as TextAsset).ToString ();
		} else {
			WWW www = new WWW (GameData.instance.moreAppsLink);
			yield return www;
			moreAppsJSON = www.text;
		}

		// Any exception while parsing or building ends the loop; entries already added stay in the
		// panel.
		try{
			// Text of 300 characters or fewer is not parsed, and the panel stays empty.
			if (moreAppsJSON.Length > 300) {

				JSONObject j = new JSONObject (moreAppsJSON);
				foreach (JSONObject groupApp in j.list) {

					GameObject appGroup = Instantiate (appGroupTemplate);
					appGroup.name = groupApp ["title"].str;
					appGroup.transform.Find ("Title").GetComponent<Text> ().text = groupApp ["title"].str;
					appGroup.transform.SetParent (panelApps.transform, false);

					foreach (JSONObject prod in groupApp ["products"].list) {
						GameObject app = Instantiate (appTemplate);
						app.name = prod ["name"].str;

						app.transform.Find ("App Name").GetComponent<Text> ().text = prod ["name"].str;
						app.transform.Find ("App Info").GetComponent<Text> ().text = prod ["details"].str;
						app.GetComponent<AppStore> ().linkURL = prod ["appStoreLink"].str;

						app.transform.Find ("Icon").GetComponent<Icon> ().LoadIconFromURL (prod ["imageURLString"].str);

						app.transform.SetParent (appGroup.transform.Find ("Apps").transform, false);					
					}
				}
			}
		}catch{

		}
	}

}
