/*
 * Keeps the list of players in a binary file under persistentDataPath and the current player's id
 * in PlayerPrefs. It also drives the UI for choosing, adding, editing and removing players. Start
 * reads the file and makes sure at least one player exists, and each change is written back
 * through WriteData. Other parts of the game reach players and their removed sections through
 * GetPlayerWithID, GetRemovedSections and SaveRemovedSections, all keyed on the current id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Linq;
using I2.Loc;

public class PlayerManager : MonoBehaviour {

	public GameObject playerItemTemplate;
	public GameObject playerPanel;
	public GameObject playersPanel;
	public GameObject editPlayerPanel;
	public InputField editPlayerName;
	public Image editPlayerAvatar;

	/// <summary>
	/// Highest id handed out so far. It is kept in PlayerPrefs so ids keep rising across sessions
	/// and are not reused after a removal.
	/// </summary>
	private int lastPlayerID;

	private PlayerData playerData;
	private string filepath;

	private void Awake(){
		// Awake runs before Start, so the variable is set before ReadData deserializes.
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}

	// Use this for initialization
	void Start () {

		lastPlayerID = PlayerPrefs.GetInt ("lastPlayerID", 0);

		filepath = Path.Combine(Application.persistentDataPath, GameData.instance.usersFileName);

		ReadData ();

		if (playerData.allPlayers.Count() == 0) {
			AddPlayer (true);
		}
		RefreshPlayerScrollList ();
	}

	private void ReadData(){
		BinaryFormatter bf = new BinaryFormatter ();

		if (File.Exists(filepath)){
			FileStream file = File.Open (filepath, FileMode.Open, FileAccess.Read);
			try {
				// A file holding something other than PlayerData also yields an empty list. The
				// finally block closes the stream on every path.
				playerData = bf.Deserialize (file) as PlayerData ?? new PlayerData();
			} catch (SerializationException e) {
				Debug.LogError ("Unreadable players file, starting with no players: " + e.Message);
				playerData = new PlayerData();
			} finally {
				file.Close ();
			}
		} else {
			playerData = new PlayerData();
		}
	}

	private void WriteData(){
		BinaryFormatter bf = new BinaryFormatter ();
		// FileMode.Create truncates any existing file, so the whole list is rewritten each time.
		FileStream file = File.Open (filepath, FileMode.Create, FileAccess.Write);
		bf.Serialize (file, playerData);

		Debug.Log("Writing to '" + filepath + "'");

		file.Close ();
	}

	public void AddPlayer(bool isDefault){
		lastPlayerID++;
		PlayerPrefs.SetInt ("lastPlayerID", lastPlayerID);
		Player player = new Player();

		player.id = lastPlayerID;
		// A default player gets the translated "Player" name and becomes current. A non-default
		// player starts with an empty name and opens the edit panel, which also makes it current.
		player.name = (isDefault) ? LocalizationManager.GetTermTranslation("Player") : string.Empty;
		player.avatar = "Avatar_01";

		playerData.allPlayers.Add (player);

		if (isDefault) {
			PlayerPrefs.SetInt (ConstantsGE.PP_CURRENT_PLAYER_ID, player.id);
		} else {
			OpenEditPanelWithPlayer (player);
		}

		WriteData ();
	}

	public void EditPlayer(){
		Player player = GetPlayerWithID(PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID));

		OpenEditPanelWithPlayer (player);
	}

	public void UpdatePlayer(){
		Player player = GetPlayerWithID(PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID));

		// An empty name falls back to the translated "Player".
		if (string.IsNullOrEmpty(editPlayerName.text)) {
			player.name = LocalizationManager.GetTermTranslation("Player");
		} else {
			player.name = editPlayerName.text;
		}

		// The stored sprite name is later passed to GameObject.Find, so it must match the name of
		// an avatar object in the scene.
		player.avatar = editPlayerAvatar.sprite.name;

		RefreshPlayerScrollList ();

		WriteData ();
	}

	public void RemovePlayer(){
		Player player = GetPlayerWithID(PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID));
		playerData.allPlayers.Remove (player);

		ScoreManager scoreManager = (ScoreManager)FindObjectOfType (typeof(ScoreManager));
		// Scores are removed under the id that is still stored as current, before it is changed
		// below.
		scoreManager.RemovePlayerScores (PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID));

		editPlayerPanel.GetComponent<EMOpenCloseMotion> ().Close ();

		// An emptied list gets a new default player; otherwise the first remaining player becomes
		// current.
		if(playerData.allPlayers.Count() == 0){
			AddPlayer (true);
		}else{
			PlayerPrefs.SetInt (ConstantsGE.PP_CURRENT_PLAYER_ID, playerData.allPlayers.First ().id);
		}

		RefreshPlayerScrollList ();

		WriteData ();		
	}

	public void PlayerSelected(GameObject playerItem){
		if (playerItem.GetComponent<Toggle> ().isOn) {
			// The id comes from the item's "ID" text, which RefreshPlayerScrollList writes.
			PlayerPrefs.SetInt (ConstantsGE.PP_CURRENT_PLAYER_ID, int.Parse(playerItem.transform.Find("ID").GetComponent<Text>().text));
			SelectPlayerForPlay ();
			playerItem.transform.Find ("Edit Player Button").gameObject.SetActive (true);
		} else {
			playerItem.transform.Find ("Edit Player Button").gameObject.SetActive (false);
		}
	}

	private void SelectPlayerForPlay(){
		Player player = GetPlayerWithID (PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID));

		playerPanel.transform.Find ("Name").GetComponent<Text> ().text = player.name;
		playerPanel.transform.Find ("Mask/Avatar").GetComponent<Image> ().sprite = GameObject.Find (player.avatar).GetComponent<Image> ().sprite;
	}

	/// <summary>
	/// A linear scan that stops at the first player whose id matches; it returns null when the list
	/// is empty.
	/// </summary>
	public Player GetPlayerWithID(int idPlayer){
		Player returnedPlayer = null;
		bool found = false;
		int i = 0;
		while (!found && i < playerData.allPlayers.Count()) {
			returnedPlayer = playerData.allPlayers.ElementAt (i);
			found = (returnedPlayer.id == idPlayer);
			i++;
		}
		return returnedPlayer;
	}
		
	public Dictionary <string,bool> GetRemovedSections(string sceneName){
		Player player = GetPlayerWithID (PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID));

		return player.GetRemovedSections (sceneName);
	}

	public void SaveRemovedSections(string sceneName, List<string> removedCodes){
		Player player = GetPlayerWithID (PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID));

		player.SaveRemovedSections (sceneName, removedCodes);

		WriteData ();
	}
	private void OpenEditPanelWithPlayer(Player player){
		PlayerPrefs.SetInt (ConstantsGE.PP_CURRENT_PLAYER_ID, player.id);

		editPlayerName.text = player.name;
		editPlayerPanel.GetComponent<EMOpenCloseMotion> ().Open (false);
		editPlayerAvatar.sprite = GameObject.Find (player.avatar).GetComponent<Image> ().sprite;
	}

	private void RefreshPlayerScrollList(){
		// When playersPanel is null, the list rebuild is skipped.
		if (playersPanel != null) {
			foreach (Transform child in playersPanel.transform) {
				Destroy(child.gameObject);
			}

			foreach (Player player in playerData.allPlayers) {
				GameObject newPlayer = Instantiate (playerItemTemplate);
				newPlayer.name = player.name;

				newPlayer.transform.Find ("ID").GetComponent<Text> ().text = player.id.ToString();

				newPlayer.transform.Find ("Name").GetComponent<Text> ().text = player.name;

				newPlayer.transform.Find ("Avatar").GetComponent<Image> ().sprite = GameObject.Find (player.avatar).GetComponent<Image> ().sprite;

				newPlayer.transform.SetParent (playersPanel.transform, false);

				// Only the current player's item is switched on and shows its edit button.
				if (player.id == PlayerPrefs.GetInt (ConstantsGE.PP_CURRENT_PLAYER_ID)) {
					newPlayer.GetComponent<Toggle> ().isOn = true;
					newPlayer.transform.Find ("Edit Player Button").gameObject.SetActive (true);
				} else {
					newPlayer.transform.Find ("Edit Player Button").gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// The wrapper is serialized as a whole, so the file holds one object that contains the list.
	/// </summary>
	[System.Serializable]
	private class PlayerData{
		public List<Player> allPlayers = new List<Player>();
	}
}
