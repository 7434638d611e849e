using UnityEngine;

public class MainMenuButton : MonoBehaviour {

	void OnClick(){
		Time.timeScale = 1;
		GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().EndLevelSequence();
		// Stats are saved before the scene changes, since the Ball reference belongs to this
		// scene.
		Application.LoadLevel(0); //Start of each level is 1, 0 being the main menu
	}
}
