/*
 * Quits the application when Escape is pressed while the main menu panel is active. A coroutine
 * polls the key every frame. Loading scene 0 looks the panel up again and restarts the coroutine,
 * and loading any other scene stops it.
 */
using UnityEngine;
using System.Collections;

public class CloseApplication : MonoBehaviour {
	
	GameObject mainMenuPanel; 

	void Awake () {
		mainMenuPanel = GameObject.FindGameObjectWithTag(StaticValues.mainMenuPanel);
		StartCoroutine(UUpdate());
	}
	void OnLevelWasLoaded(int level) {
		if(level == 0){
			mainMenuPanel = GameObject.FindGameObjectWithTag(StaticValues.mainMenuPanel);
			StartCoroutine(UUpdate());
		} else {
			StopAllCoroutines();
		}
	}
	

	private IEnumerator UUpdate () {
		while(true){
			
			if (Input.GetKeyDown(KeyCode.Escape)){
				// The panel is a Unity object, so this test also fails when the tag lookup found
				// nothing or the panel has been destroyed.
				if (mainMenuPanel && mainMenuPanel.activeInHierarchy){
					Application.Quit();
				}
			}
			yield return null;
		}
	}
}
