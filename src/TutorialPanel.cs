/*
 * Shows the tutorial page whose name matches the level number and plays the panel's tween. For
 * levels other than 1, the continue button is rewired so that clicking it only enables the stats
 * bar tweeners. Nothing is shown when no child matches.
 */
using UnityEngine;
using System.Collections.Generic;


public class TutorialPanel : MonoBehaviour {



	public InterfaceNavigationButton continueButton;
	public InterfaceMovement tutorialPanel;

	public List <GameObject> tutorials = new List<GameObject>();
	public List <UITweener> statsBarTweener = new List<UITweener>();


	public void SetTutorial (int level){
		for(int i = 0; i < tutorials.Count; i++){
			// Names must be the plain decimal number, such as "4".
			if(tutorials[i].name == level.ToString()){
				if (level != 1)
					SetContinueButton();

				tutorials[i].SetActive(true);
				tutorialPanel.ActivateTweener();
				break;
			}
		}
	}

	public void NextPage () {
		continueButton.GetComponent<Collider>().enabled = false;

	}	
	
	public void SetContinueButton () {

		continueButton.GetComponent<Collider>().enabled = true;
		continueButton.modifyTimescale = true;
		continueButton.parentToMove = GetComponent<TweenPosition>();
		// Clearing first makes ActivateStatsBar the only handler, even if this method runs more
		// than once.
		continueButton.GetComponent<UIButton>().onClick.Clear();
		continueButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(this,"ActivateStatsBar"));
	}

	public void ActivateStatsBar(){
		for (int i = 0; i < statsBarTweener.Count; i ++){
			statsBarTweener[i].enabled = true;
		}

	}
}
