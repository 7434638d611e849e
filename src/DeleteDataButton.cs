/*
 * On click, resets all level statistics and marks the tutorial as unseen.
 */
using UnityEngine;

public class DeleteDataButton : MonoBehaviour {

	void OnClick(){
		GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().CreateLevelStats();
		PlayerPrefs.SetInt("tutorialSeen", 0);
	}
}
