/*
 * Serializable record of one result (score, percent found and time played) for a player, level and
 * play mode.
 */
using System;

[System.Serializable]
public class Score
{
	public string scoreGroup;
	public string playMode;
	public int playerID;
	public int levelCode;
	public float score;
	public float percentFound;
	public string timePlayed; 

	public Score ()
	{
	}
}
