/*
 * On scene start, checks stored progress to decide whether to pause the game and show a tutorial,
 * or just show the stats bar. The default set in Awake makes the first-run value 0.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	
	private TutorialPanel tutorialPanel;


	void Awake () {
		
		//Just to make sure that there is a "default" value in the tutorial
		if (!PlayerPrefs.HasKey(StaticValues.tutorialSeen))
			PlayerPrefs.SetInt(StaticValues.tutorialSeen,0);

		tutorialPanel = GameObject.FindGameObjectWithTag(StaticValues.tutorialPanel).GetComponent<TutorialPanel>() as TutorialPanel;
	}
	
	void Start () {
		if(PlayerPrefs.GetInt(StaticValues.tutorialSeen) < 6){
			int currentLevelNumber = Application.loadedLevel;
			// Only scenes 0, 1, 2, 4 and 6 show a tutorial. The scene index is stored as progress,
			// so finishing scene 6 stores 6, and from then on the check above fails and no
			// tutorial appears.
			if (currentLevelNumber < 7 && currentLevelNumber != 3 && currentLevelNumber != 5){
					Time.timeScale = 0;
					PlayerPrefs.SetInt(StaticValues.tutorialSeen,currentLevelNumber);
					tutorialPanel.SetTutorial(currentLevelNumber);
			} else {
				tutorialPanel.ActivateStatsBar();
			}
	
		}	else {
			tutorialPanel.ActivateStatsBar();
		}
		
	}

	
}
