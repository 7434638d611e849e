/*
 * On Awake, instantiates the statistics, ads and music prefabs only when no object with the
 * matching tag exists, so reloading this scene does not duplicate them; also offers button actions
 * that open a store page and unlock an achievement.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour {

	public GameObject levelStatsManagerPrefab;
	public GameObject adsManagerPrefab;
	public GameObject levelMusic;

	void Awake(){
		if (!GameObject.FindGameObjectWithTag("LevelStatisticsManager"))
		{
			Instantiate(levelStatsManagerPrefab);
		}
		if (!GameObject.FindGameObjectWithTag("AdsManager"))
		{
			Instantiate(adsManagerPrefab);
		}
		if (!GameObject.FindGameObjectWithTag("LevelMusic"))
		{
			Instantiate(levelMusic);
		}
	}

	public void VisitUs(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
	}

	public void AchievVisitUs(){
		GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<AchievementsManager>().Achievement_1();
	}
}
