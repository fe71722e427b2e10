/*
 * Maps a score group name and a game version to the list of play modes whose scores belong to that
 * group. Unlike MapData, it takes the version as a parameter instead of reading GameData.instance,
 * so it can describe the groups of any version. The constructor branches on the version, then
 * matches the group name against ConstantsGE score-group constants. A single group can span modes
 * that MapData spreads over several scenes.
 */
using System;

public class ScoreGroupData 
{
	public string scoreGroupName;
	/// <summary>
	/// Modes in the order each branch lists them, and the order varies between versions: Russia
	/// lists rivers before mountains, while the USA lists mountains before rivers. Stays null when
	/// the version or group name matches no branch.
	/// </summary>
	public string[] playModes;

	/// <summary>
	/// Inside any version branch, a null _scoreGroupName throws NullReferenceException at the first
	/// Equals.
	/// </summary>
	public ScoreGroupData(string _scoreGroupName, GAME_VERSIONS _gameVersion)
	{
		scoreGroupName = _scoreGroupName;

		if(_gameVersion == GAME_VERSIONS.WORLD)
		{
			// WORLD tells apart only the USA group; every other group name, known or not, gets the
			// six world modes below.
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_USA))
			{
				// The USA group adds rivers to the three modes MapData gives the USA scene.
				playModes = new string[]{ ConstantsGE.PLAYMODE_STATES, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS, ConstantsGE.PLAYMODE_RIVERS };
			}
			else
			{
				// Joins the modes of the countries map with those of the "_Rivers" and
				// "_Mountains" maps, peaks included, into one group.
				playModes = new string[]{ ConstantsGE.PLAYMODE_COUNTRIES, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS,ConstantsGE.PLAYMODE_RIVERS,ConstantsGE.PLAYMODE_MOUNTAINS,ConstantsGE.PLAYMODE_PEAKS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.SPAIN)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_REGIONS))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_REGIONS, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PROVINCES))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_PROVINCES, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				// One group covering mountain systems, mountains, rivers and coasts, which MapData
				// sets up as four separate scenes.
				playModes = new string[]{ ConstantsGE.PLAYMODE_MOUNTAIN_SYSTEMS, ConstantsGE.PLAYMODE_MOUNTAINS, ConstantsGE.PLAYMODE_RIVERS, ConstantsGE.PLAYMODE_COASTS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.SWEDEN)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_COUNTIES))
			{
				// Sweden's groups use coat of arms in place of flags.
				playModes = new string[]{ ConstantsGE.PLAYMODE_COUNTIES, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_COAT_OF_ARMS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PROVINCES))
			{
				// Only two modes, matching the provinces map's playMode1 and playMode3.
				playModes = new string[]{ ConstantsGE.PLAYMODE_PROVINCES, ConstantsGE.PLAYMODE_COAT_OF_ARMS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_RIVERS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_URBAN_AREAS))
			{
				// Urban areas form a group of their own rather than joining the physical one.
				playModes = new string[]{ ConstantsGE.PLAYMODE_URBAN_AREAS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.RUSSIA)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_FEDERAL_SUBJECTS))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_FEDERAL_SUBJECTS, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_RIVERS, ConstantsGE.PLAYMODE_MOUNTAINS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.FRANCE)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_FRANCE_REGIONS))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_REGIONS_FRANCE, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_DEPARTMENTS))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_DEPARTMENTS, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_RIVERS, ConstantsGE.PLAYMODE_MOUNTAINS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.USA)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_STATES))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_STATES, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_MOUNTAINS, ConstantsGE.PLAYMODE_RIVERS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.CANADA)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PROVINCES_TERRITORIES))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_PROVINCES_TERRITORIES, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_RIVERS, ConstantsGE.PLAYMODE_MOUNTAINS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.CHINA)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PROVINCES))
			{
				// China and Italy province groups have no third mode, in line with MapData leaving
				// playMode3 empty for those maps.
				playModes = new string[]{ ConstantsGE.PLAYMODE_PROVINCES, ConstantsGE.PLAYMODE_CAPITALS};
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_RIVERS, ConstantsGE.PLAYMODE_MOUNTAINS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.ITALY)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_REGIONS))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_REGIONS, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PROVINCES))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_PROVINCES, ConstantsGE.PLAYMODE_CAPITALS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_RIVERS };
			}
		}
		else if(_gameVersion == GAME_VERSIONS.MEXICO)
		{
			if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_STATES))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_STATES, ConstantsGE.PLAYMODE_CAPITALS, ConstantsGE.PLAYMODE_FLAGS };
			}
			else if(scoreGroupName.Equals(ConstantsGE.SCOREGROUP_PHYSICAL))
			{
				playModes = new string[]{ ConstantsGE.PLAYMODE_RIVERS };
			}
		}
	}
}
