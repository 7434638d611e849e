using UnityEngine;
using System.Collections.Generic;

public class LevelStatisticsManager : MonoBehaviour {
	private BallLife ballLife;
	private LevelPanels levelPanels;

	public AchievementsManager achievementsManager;

	public List <string> levels = new List<string>();

	/// <summary>
	/// Field positions in a level's statistics, as ReadStatisticField takes them.
	/// </summary>
	public static class StatisticFields {
		public const int numberOfStarsPrevious = StaticValues.fieldPositionStars;
		public const int numberOfDeaths = StaticValues.fieldPositionDeaths;
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Runs only once because of DontDestroyOnLoad; the first scene must contain LevelsPanel.
		levelPanels = GameObject.Find("LevelsPanel").GetComponent<LevelPanels>();
		VerifyExistence();
		levelPanels.ActivateLevelButtons();
	}

	/// <summary>
	/// Scene 0 is the menu and gets a fresh LevelsPanel; every other scene must contain Ball.
	/// </summary>
	void OnLevelWasLoaded(int level){
		if (level!= 0)
		{
			ballLife = GameObject.Find("Ball").GetComponent<BallLife>();
		}
		else if (level == 0)
		{
			levelPanels = GameObject.Find("LevelsPanel").GetComponent<LevelPanels>();
			levelPanels.ActivateLevelButtons();
		}
	}

	/// <summary>
	/// Each entry is space-separated with a trailing space, so "3 1 2 5 " with field 3 gives 2.
	/// Field 1 is the level number.
	/// </summary>
	public int ReadStatisticField (int fieldToRead, int level) {
		//Method takes an int that designates the field to be read (starting with 1), and by which level (1 is the tutorial level) and returns it as an int
		int temp = 1;
		int oldPos = -1;
		string fieldAsString = null; //Initial null needed to get rid of assignment errors

		while (true)
		{
			if (temp == fieldToRead)
			{
				fieldAsString = levels[level].Substring(oldPos+1, levels[level].IndexOf(" ", oldPos+1)-(oldPos+1));
				break;
			}
			else
			{
				// Moves past one space per field; a field past the last space makes IndexOf return
				// -1 and Substring throw.
				oldPos = levels[level].IndexOf(" ", oldPos+1);
			}
			temp += 1;
		}
		return int.Parse(fieldAsString);
	}

	void ModifyStatisticsField (int fieldToModify, int level, int setValue) {
		//Method takes an int that designates the field to modify (starting with 1), and by which level (1 is the tutorial level) and modifies it to the parsed setValue as an int
		int temp = 1;
		int oldPos = -1;
		string fieldAsString = null; //Initial null needed to get rid of assignment errors
		
		while (true)
		{
			if (temp == fieldToModify)
			{
				fieldAsString = levels[level].Substring(oldPos+1, levels[level].IndexOf(" ", oldPos+1)-(oldPos+1));
				break;
			}
			else
			{
				oldPos = levels[level].IndexOf(" ", oldPos+1);
			}
			temp += 1;
		}
		// The old text is replaced in place, so the other fields keep their positions even when
		// the length changes.
		levels[level] = levels[level].Remove(oldPos+1, fieldAsString.Length);
		levels[level] = levels[level].Insert(oldPos+1, setValue.ToString());
	}

	/// <summary>
	/// Must run in a gameplay scene after ballLife has been set from Ball.
	/// </summary>
	public void EndLevelSequence()
	{
		//Needs to save all stats that could have been possibly changed
		ModifyStatisticsField(3, Application.loadedLevel, ballLife.numberOfStarsPrevious);
		ModifyStatisticsField(4, Application.loadedLevel, ballLife.numberOfDeaths);
		// With at least one star, this level and the next are unlocked; the final scene has no
		// next entry.
		if (ballLife.numberOfStarsPrevious > 0 && Application.loadedLevel < Application.levelCount-1)
		{
			ModifyStatisticsField(2, Application.loadedLevel, 1);
			ModifyStatisticsField(2, Application.loadedLevel+1, 1);
			PlayerPrefs.SetString("level_"+(Application.loadedLevel+1).ToString(), levels[Application.loadedLevel+1]);
		}
		PlayerPrefs.SetString("level_"+Application.loadedLevel.ToString(), levels[Application.loadedLevel]);
		PlayerPrefs.Save();
		achievementsManager.AchievementCheck();
		Everyplay.StopRecording();
	}

	void VerifyExistence()
	{
		// The level_1 key marks whether any data was saved before.
		if (!PlayerPrefs.HasKey("level_1"))
		{
			CreateLevelStats();
		}
		else
		{
			RetrieveStats();
			// Entry 0 is the header, so a complete list holds levelCount entries.
			if (levels.Count < Application.levelCount) //if new scenes are implemented later on then this is needed to append the data
			{
				AppendLevelStats();
			}
		}
	}

	void RetrieveStats()
	{
		int levelCount = Application.levelCount;
		// Adds to the list without clearing, so it assumes levels is empty when called.
		levels.Add("Level || lock status || Number of stars || Number of Deaths"); //First iteration is needed short term solution
		
		for (int i = 1; i < levelCount; i ++)
		{ //Retrieved from saved Playerprefs field, index (first level) starting at 1 because of title of level statistics
			if(PlayerPrefs.HasKey("level_" + i.ToString()))
			{
				levels.Add(PlayerPrefs.GetString ("level_" + i.ToString()));
			}
			else
			{
				// Stops at the first missing key, leaving the rest to AppendLevelStats.
				return;
			}
		}
	}
	
	public void CreateLevelStats()
	{ //Tutorial level is unlocked and all other levels are locked, can also be used to reset all values
		int levelCount = Application.levelCount;
		levels.Clear();
		levels.Add("Level || lock status || Number of stars || Number of Deaths"); //First iteration is needed short term solution

		for (int i = 1; i < levelCount; i ++)
		{
			// Level 1 gets lock value 1 and is the only level unlocked: "1 1 0 0 ".
			if (i>1)
			{
				levels.Add(i.ToString() + " 0 0 0 ");
			}
			else if (i == 1)
			{
				levels.Add(i.ToString() + " " + i.ToString() + " 0 0 ");
			}
			PlayerPrefs.SetString ("level_"+i.ToString(), levels[i]); //Create field with level index and lock status
		}
		PlayerPrefs.Save();
		// Refreshes the panels and clears achievements so both match the reset data.
		levelPanels.ActivateLevelButtons();
		achievementsManager.ResetAchievements();
	}

	void AppendLevelStats() 
	{ //used to create new fields if more levels were added and the original number of levels is less than that of the game
		int ogNumber = levels.Count;

		for (int i = ogNumber; i < Application.levelCount; i++)
		{
			// Only the first new level can inherit an unlock, taken from the last saved level's
			// lock status.
			if (i>ogNumber)
			{
				levels.Add(i.ToString() + " 0 0 0 ");
			}
			else if (ReadStatisticField(2, levels.Count-1) == 1)
			{
				levels.Add(i.ToString() + " 1 0 0 ");
			}
			else
			{
				levels.Add(i.ToString() + " 0 0 0 ");
			}
			PlayerPrefs.SetString ("level_"+i.ToString(), levels[i]);
		}
		PlayerPrefs.Save();
	}
}
