using UnityEngine;

/// <summary>
/// Achievements are PlayerPrefs ints keyed StaticValues.achievement plus their number, 1 once
/// unlocked: 1 for visiting us, 2 for a level with all stars, 3 for a star on every level.
/// </summary>
public class AchievementsManager : MonoBehaviour {

	private const int achievementCount = 3;

	/// <summary>
	/// Runs after the level statistics are saved and unlocks from them.
	/// </summary>
	public void AchievementCheck()
	{
		LevelStatisticsManager levelStats = GetComponent<LevelStatisticsManager>();
		bool allStarsSomewhere = false;
		bool starOnEveryLevel = true;
		for (int i = 1; i < levelStats.levels.Count; i++)
		{
			int stars = levelStats.ReadStatisticField(StaticValues.fieldPositionStars, i);
			if (stars == StaticValues.maxStars)
			{
				allStarsSomewhere = true;
			}
			if (stars < 1)
			{
				starOnEveryLevel = false;
			}
		}
		if (allStarsSomewhere)
		{
			Unlock(2);
		}
		if (starOnEveryLevel)
		{
			Unlock(3);
		}
	}

	public void ResetAchievements()
	{
		for (int i = 1; i <= achievementCount; i++)
		{
			PlayerPrefs.SetInt(StaticValues.achievement + i.ToString(), 0);
		}
		PlayerPrefs.Save();
	}

	public void Achievement_1()
	{
		Unlock(1);
	}

	private void Unlock(int number)
	{
		PlayerPrefs.SetInt(StaticValues.achievement + number.ToString(), 1);
		PlayerPrefs.Save();
	}
}
