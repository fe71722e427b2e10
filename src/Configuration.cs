/*
 * Holds the player's settings, shows them on the settings panel's toggles and saves them to
 * PlayerPrefs. Start finds the toggles by GameObject name and fills the fields from saved values
 * or defaults. It then pushes those values onto the toggles and ticks the language toggle named
 * after the current I2 Localization language. After that, each call to OptionChanged copies every
 * toggle into the public fields and saves all settings together.
 */
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

public class Configuration : MonoBehaviour
{
    [HideInInspector]
    public bool soundsON;
    [HideInInspector]
    public bool kmON;
    [HideInInspector]
    public bool infoWhenFailON;
    [HideInInspector]
    public bool basicStudyModeON;
    [HideInInspector]
    public bool voicesON;
    [HideInInspector]
    public string languageSelected;
    [HideInInspector]
    public bool disputedTerritoryON;

    Toggle soundsON_GO;
    Toggle kmON_GO;
    Toggle miON_GO;
    Toggle infoWhenFailON_GO;
    Toggle basicStudyModeON_GO;
    Toggle voicesON_GO;
    Toggle disputedTerritoryON_GO;
    GameObject panelLanguages;
    bool disputedTerritoryOption;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns only active objects, so each of these must exist and be active
        // when Start runs, or GetComponent is called on null and throws.
        soundsON_GO = GameObject.Find("soundsON_GO").GetComponent<Toggle>();
        kmON_GO = GameObject.Find("kmON_GO").GetComponent<Toggle>();
        miON_GO = GameObject.Find("miON_GO").GetComponent<Toggle>();
        infoWhenFailON_GO = GameObject.Find("infoWhenFailON_GO").GetComponent<Toggle>();
        basicStudyModeON_GO = GameObject.Find("basicStudyModeON_GO").GetComponent<Toggle>();
        voicesON_GO = GameObject.Find("voicesON_GO").GetComponent<Toggle>();

        // This toggle is optional, and disputedTerritoryOption records whether it was found.
        GameObject disputedTerritoryOBJ = GameObject.Find("disputedTerritoryON_GO");
        if (disputedTerritoryOBJ != null)
        {
            disputedTerritoryON_GO = disputedTerritoryOBJ.GetComponent<Toggle>();
            disputedTerritoryOption = true;
        }
        
        panelLanguages = GameObject.Find("Panel Languages");
        // The sounds key marks that settings were saved before, and SavePlayerPrefs always writes
        // all six keys together.
        if (PlayerPrefs.HasKey(ConstantsGE.PP_SOUNDS_ON)) {
            GetPlayerPrefs();
        }
        else
        {
            soundsON = true;
            kmON = true;
            infoWhenFailON = true;
            basicStudyModeON = false;
            voicesON = false;
            disputedTerritoryON = true;
            // languageSelected is set only on this first-run path and is never saved.
            languageSelected = Application.systemLanguage.ToString();
        }
        soundsON_GO.isOn = soundsON;
        kmON_GO.isOn = kmON;
        // Kilometres and miles are two toggles for one value, so miles gets the opposite;
        // OptionChanged reads only kmON_GO.
        miON_GO.isOn = !kmON;
        infoWhenFailON_GO.isOn = infoWhenFailON;
        basicStudyModeON_GO.isOn = basicStudyModeON;
        voicesON_GO.isOn = voicesON;
        if (disputedTerritoryOption)
        {
            disputedTerritoryON_GO.isOn = disputedTerritoryON;
        }

        foreach (Transform item in panelLanguages.transform)
        {
            // A child whose GameObject name equals the current language name gets its Toggle
            // ticked, and the other children are left unchanged.
            if (item.gameObject.name.Equals(LocalizationManager.CurrentLanguage)) {
                item.gameObject.GetComponent<Toggle>().isOn = true;
            }
        }
        initialization = false;
    }

    /// <summary>
    /// Stays true throughout Start, so that if setting isOn above triggers OptionChanged, the
    /// half-set toggles are neither read nor saved.
    /// </summary>
    bool initialization = true;

    void GetPlayerPrefs()
    {
        soundsON = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_SOUNDS_ON));
        kmON = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_KM_ON));
        infoWhenFailON = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_INFOWHENFAIL_ON));
        basicStudyModeON = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_BASICSTUDYMODE_ON));
        voicesON = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_VOICES_ON));
        disputedTerritoryON = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_DISPUTEDTERRITORY_ON));
    }

    void SavePlayerPrefs()
    {
        PlayerPrefs.SetInt(ConstantsGE.PP_SOUNDS_ON, ToInt(soundsON));
        PlayerPrefs.SetInt(ConstantsGE.PP_KM_ON, ToInt(kmON));
        PlayerPrefs.SetInt(ConstantsGE.PP_INFOWHENFAIL_ON, ToInt(infoWhenFailON));
        PlayerPrefs.SetInt(ConstantsGE.PP_BASICSTUDYMODE_ON, ToInt(basicStudyModeON));
        PlayerPrefs.SetInt(ConstantsGE.PP_VOICES_ON, ToInt(voicesON));
        PlayerPrefs.SetInt(ConstantsGE.PP_DISPUTEDTERRITORY_ON, ToInt(disputedTerritoryON));
        PlayerPrefs.Save();
    }

    public void OptionChanged() {
        if (initialization==false)
        {
            soundsON = soundsON_GO.isOn;
            kmON = kmON_GO.isOn;
            infoWhenFailON = infoWhenFailON_GO.isOn;
            basicStudyModeON = basicStudyModeON_GO.isOn;
            voicesON = voicesON_GO.isOn;
            if (disputedTerritoryOption)
            {
                disputedTerritoryON = disputedTerritoryON_GO.isOn;
            }
            else
            {
                // With no disputed-territory toggle in the scene, false is saved whatever value
                // was loaded.
                disputedTerritoryON = false;
            }
            // Every setting is written and flushed on each change, not just the one that moved.
            SavePlayerPrefs();
        }
    }
    //Auxiliar methods
    private bool ToBool(int number)
    {
        // Only 1 maps to true; 0 (a missing key's default) and every other number give false.
        return number == 1 ? true : false;
    }

    private int ToInt(bool b)
    {
        return b == true ? 1 : 0;
    }
}
