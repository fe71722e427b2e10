/*
 * Hides its GameObject at start unless this is the Lite edition.
 */
using UnityEngine;


public class FullVersionLabel : MonoBehaviour {


	// Use this for initialization
	void Start () {
		if(!MV_Runtime.IsVersion("GeoExpert - World Lite")){
			this.gameObject.SetActive(false);
		}
		
	}
}
