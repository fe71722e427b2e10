/*
 * In the Lite edition, counts starts in PlayerPrefs beginning at 1 and opens the panel on every
 * multiple of three; other editions hide it.
 */
using UnityEngine;


public class FullVersionPanel : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
		if(!MV_Runtime.IsVersion("GeoExpert - World Lite")){
			this.gameObject.SetActive(false);		
		}else{ 
			int panelShownNr = PlayerPrefs.GetInt("panelShownNr",1);
			if(panelShownNr%3==0){
				this.gameObject.GetComponent<EMOpenCloseMotion>().Open(false);
			}
			PlayerPrefs.SetInt("panelShownNr", panelShownNr+1);
		}
	
	}
}
