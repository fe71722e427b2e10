/*
 * Fills a slide-out details panel for the active map mode, converting raw metric figures to
 * imperial when the kilometre preference is off and adding translated unit labels. UpdateData
 * writes only the text fields for countries, rivers or mountains. ShowHidePanel later slides the
 * same panel in or out, with isHide tracking the direction.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using I2.Loc;

public class DetailsSectionPanel : MonoBehaviour {

	public Text title;
	public Text capital;
	public Text area;
	public Text population;
	public Text density;
	public Image flag;
	public GameObject disputedTerritory;
	public Text length;
	public Text flow;
	public Text riverMouth;
	public Text peak;
	public Text elevation;

	/// <summary>
	/// Starts false while the panel is shown, so the first toggle slides it down out of view.
	/// </summary>
	private bool isHide;
    /// <summary>
    /// Multiplying km² by this gives square miles; it is used for both area and density.
    /// </summary>
    private float miAdj = 0.38610217f;
    /// <summary>
    /// These convert km to miles, m³/s to ft³/s and metres to feet, and apply only when PP_KM_ON is
    /// not 1.
    /// </summary>
    private float miLengthAdj = 0.621371f;
    private float ftFlowAdj = 35.315f;
    private float ftAdj = 3.28084f;


	/// <summary>
	/// Callers pass metric figures as numeric strings. For mountains _capital carries the peak
	/// name, and for rivers _data3 is the river mouth term. Fields belonging to the other modes are
	/// left untouched.
	/// </summary>
	public void UpdateData(string _title,string _capital, bool isDisputed, string _data1,string _data2,string _data3, Sprite _flag, MAP_VERSIONS mapVersion){
		title.text = _title;

		if(mapVersion == MAP_VERSIONS.POLITICAL){
			// An empty capital is shown as a dash.
			capital.text = _capital == string.Empty?"-":_capital;

            population.text = FormatNumber(float.Parse(_data1));
			if (PlayerPrefs.GetInt (ConstantsGE.PP_KM_ON) == 1) {
				area.text = FormatNumber (float.Parse(_data2)) + " " + LocalizationManager.GetTermTranslation("km²");
				// Density is population divided by area in the displayed unit, so the imperial
				// branch divides by the converted area.
				density.text = FormatNumber (float.Parse(_data1)/float.Parse(_data2)) + " " + LocalizationManager.GetTermTranslation("pop-km²");
			} else {
				area.text = FormatNumber(float.Parse(_data2) * miAdj) + " " + LocalizationManager.GetTermTranslation("mi²");
                density.text = FormatNumber(float.Parse(_data1)/(float.Parse(_data2) * miAdj)) + " " + LocalizationManager.GetTermTranslation("pop-mi²");  
			}           
			flag.sprite = _flag; 

		}else if(mapVersion == MAP_VERSIONS.RIVERS){

			if (PlayerPrefs.GetInt (ConstantsGE.PP_KM_ON) == 1) {
                // A literal "-" marks a missing figure, which is shown as is rather than parsed.
                length.text = _data1 != "-" ? FormatNumber(float.Parse(_data1)) + " " + LocalizationManager.GetTermTranslation("Km") : "-";
                flow.text = _data2 != "-" ? FormatNumber(float.Parse(_data2)) + " " + LocalizationManager.GetTermTranslation("m³-s") : "-";
			} else {
                length.text = _data1 != "-" ? FormatNumber(float.Parse(_data1) * miLengthAdj) + " " + LocalizationManager.GetTermTranslation("Mi") : "-";
                flow.text = _data2 != "-" ? FormatNumber(float.Parse(_data2) * ftFlowAdj) + " " + LocalizationManager.GetTermTranslation("ft³-s") : "-";                
			}
			string translated;
			// The river mouth name is translated when the term exists; otherwise the raw name is
			// shown.
			if (LocalizationManager.TryGetTranslation (_data3, out translated)) {
				riverMouth.text = translated;
			} else {
				riverMouth.text = _data3;
			}
		}else if(mapVersion == MAP_VERSIONS.MOUNTAINS){

			peak.text = _capital;
			if (PlayerPrefs.GetInt (ConstantsGE.PP_KM_ON) == 1) {
				elevation.text = _data1 != "-"?FormatNumber(float.Parse(_data1)) + " m":"-";
			} else {
                elevation.text = _data1 != "-" ? FormatNumber(float.Parse(_data1) * ftAdj) + " ft" : "-";                			
			}
		}

		if(disputedTerritory!=null){
			// The note appears only when the item is disputed and the user has enabled notes. The
			// null check lets panels without this object reuse the method.
			disputedTerritory.SetActive(isDisputed && PlayerPrefs.GetInt(ConstantsGE.PP_DISPUTEDTERRITORY_ON) == 1);
		}
	}

	/// <summary>
	/// Zero decimals are dropped: in a culture using these separators, 1234.5 gives "1,234.50" but
	/// 1500 gives "1,500".
	/// </summary>
	private string FormatNumber(float number){
		string formated = number.ToString ("n2");
		if(formated.EndsWith("00")){
			formated = number.ToString ("n0");
		}
		return formated; 
	}

	public void ShowHidePanel(){
		// Invoke looks the method up by name after 0.05 s, so renaming ShowHidePanelAux breaks the
		// toggle without any error.
		Invoke ("ShowHidePanelAux",0.05f);

	}

	private void ShowHidePanelAux(){
		RectTransform panel = this.gameObject.GetComponent<RectTransform> ();
		// 86 units stay visible when hidden. For a 400-unit panel, the toggle moves it 314 down,
		// then 314 back up next time.
		float h = panel.rect.height - 86;


		float d= panel.anchoredPosition.y + (isHide?h:-h);

		panel.anchoredPosition = new Vector2 (panel.anchoredPosition.x, d);
		isHide = !isHide;
	}
}
