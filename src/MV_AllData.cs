/*
 * Asset storing the active edition and platform names and their indices.
 */
using UnityEngine;

public class MV_AllData: ScriptableObject
{
	public int versionNr;
	public int platformNr;

	public string activeVersion;
	public string activePlatform;
}
