/*
 * Keeps a table of best scores in one binary file under the persistent data path. Start builds the
 * path from GameData's file name and loads it. SaveScore and RemovePlayerScores change the list in
 * memory and rewrite the whole file, and GetHighScores queries it. Public calls made before Start
 * has run find myData still null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class ScoreManager : MonoBehaviour {

	private string filepath;

	[System.Serializable]
	class ScoreData {
		public List<Score> allScores = new List<Score> ();
	}

	/// <summary>
	/// When reading, only ScoreData, Score, List&lt;Score&gt; and Score[] resolve. Any other type
	/// named in the file throws SerializationException, which ReadData turns into an empty table.
	/// </summary>
	sealed class ScoreDataBinder : SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName) {
			Type type = Type.GetType (typeName + ", " + assemblyName);
			if (type == typeof(ScoreData) || type == typeof(Score) || type == typeof(List<Score>) || type == typeof(Score[]))
				return type;
			throw new SerializationException ("Unexpected type in score file: " + typeName);
		}
	}

	private ScoreData myData;

	// Used to avoid error: Property XMLReflectionAvailable is not supported
	// http://answers.unity3d.com/questions/1245856/serializing-error-on-android-only-list.html
	void Awake() {
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}

	void Start () {
		filepath = Path.Combine(Application.persistentDataPath, GameData.instance.scoreFileName); 
		Debug.Log (filepath);
		ReadData ();
	}

	void ReadData() {
		BinaryFormatter bf = new BinaryFormatter ();
		bf.Binder = new ScoreDataBinder ();
		if (File.Exists (filepath)) {
			FileStream file = File.Open (filepath, FileMode.Open, FileAccess.Read);
			try {
				// A file that deserializes to anything other than ScoreData also yields an empty
				// table. Only SerializationException is caught here.
				myData = bf.Deserialize(file) as ScoreData ?? new ScoreData ();
			} catch (SerializationException e) {
				Debug.LogError ("Unreadable score file, starting with no scores: " + e.Message);
				myData = new ScoreData ();
			} finally {
				file.Close ();
			}
		} else {
			myData = new ScoreData ();
		}
	}

	void WriteData() {
		BinaryFormatter bf = new BinaryFormatter ();
		// FileMode.Create truncates the file, so every save writes the full list.
		FileStream file = File.Open (filepath, FileMode.Create, FileAccess.Write);
		bf.Serialize (file, myData);
		file.Close ();
	}

	/// <summary>
	/// Keeps one record per group, mode and player. An existing record is replaced only by a
	/// strictly higher score, such as 120 over 100, and takes the new level, percent and time with
	/// it. An equal or lower score changes nothing and skips the write.
	/// </summary>
	public void SaveScore(string scoreGroup, string playMode, int playerID, int levelCode, float score, float percentFound, string timePlayed) {
		int index = GetScoreIndex(scoreGroup, playMode, playerID);

		if (index >= 0) {
			if (myData.allScores [index].score < score) {
				myData.allScores [index].levelCode = levelCode;
				myData.allScores [index].score = score;
				myData.allScores [index].percentFound = percentFound;
				myData.allScores [index].timePlayed = timePlayed;
				WriteData ();
			}
		} else {
			Score newScore = new Score ();
			newScore.scoreGroup = scoreGroup;
			newScore.playMode = playMode;
			newScore.levelCode = levelCode;
			newScore.playerID = playerID;
			newScore.score = score;
			newScore.percentFound = percentFound;
			newScore.timePlayed = timePlayed;
			myData.allScores.Add (newScore);
			WriteData ();
		}
	}
		
	private int GetScoreIndex(string scoreGroup, string playMode, int playerID){
		bool exists = false;
		int i = 0;
		while (!exists && i < myData.allScores.Count()) {
			Score s = myData.allScores [i];
			exists = (s.scoreGroup.Equals (scoreGroup) && s.playMode.Equals(playMode) && s.playerID == playerID);
			i++;
		}
		// The loop increments i after the match, so it steps back here. A match at index 0 leaves
		// i at 1 and returns 0. An empty list returns -1 because exists stays false.
		i--;
		return (exists == false) ? -1 : i;
	}

	public List<Score> GetHighScores(string scoreGroup, string playMode) {
		// Returns the best three records from any players, highest first.
		return myData.allScores.Where (s => s.scoreGroup == scoreGroup && s.playMode == playMode)
			.OrderByDescending(s => s.score).Take(3).ToList();
	}

	public void RemovePlayerScores(int playerID) {
		myData.allScores.RemoveAll (x => x.playerID == playerID);
		WriteData ();
	}

	private void PrintScores() {
		for (int i = 0; i < myData.allScores.Count; i++) {			
			print ("Player " + myData.allScores[i].playerID + ", " + myData.allScores[i].playMode + ", " +
				myData.allScores[i].scoreGroup + ", " + myData.allScores[i].levelCode + ", " + 
				myData.allScores[i].score + ", " + myData.allScores[i].timePlayed);
		}
	}
}
