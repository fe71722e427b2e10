/*
 * Stores a player's profile and, for each scene, the section codes the player removed, kept as one
 * flat list that serializes and is filtered by scene name on read.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class RemovedSection
{
	public string sceneName;
	public string sectionCode;

	public RemovedSection ()
	{
	}
}

[System.Serializable]
public class Player
{
	public int id;
	public string name;
	public string avatar;
	public List<RemovedSection> removedSections;

	public Player ()
	{
	}

	/// <summary>
	/// Builds a lookup of one scene's removed codes; a code listed twice for that scene throws
	/// ArgumentException from Dictionary.Add.
	/// </summary>
	public Dictionary<string, bool> GetRemovedSections(string sceneName)
	{
		Dictionary<string, bool> dic = new Dictionary<string, bool>();

		if(removedSections != null && removedSections.Count > 0)
		{
			foreach(RemovedSection rs in removedSections)
			{
				if(rs.sceneName == sceneName)
				{
					dic.Add(rs.sectionCode, true);
				}
			}
		}

		return dic;
	}

	public void SaveRemovedSections(string sceneName, List<string> removedCodes)
	{
		if(removedSections == null)
		{ 
			removedSections = new List<RemovedSection>(); 
		}
		else
		{
			// Drops the scene's old entries first, so each call replaces that scene's codes
			// instead of adding to them.
			removedSections.RemoveAll(x => x.sceneName == sceneName);
		}

		foreach(string s in removedCodes)
		{
			RemovedSection rs = new RemovedSection();
			rs.sceneName = sceneName;
			rs.sectionCode = s;
			removedSections.Add(rs);
		}
	}
}
