/*
 * Quits the application when clicked.
 */
using UnityEngine;

public class Exit_Button : MonoBehaviour {

	void OnClick(){
		Application.Quit();
	}
}
