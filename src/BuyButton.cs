/*
 * On click, unpauses time and has the LevelManager's MenuActivation, cached in Awake, buy an
 * extension.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour {

	private MenuActivation menuActivation;

	void Awake(){
		menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
	}

	void OnClick(){
		Time.timeScale = 1;
		menuActivation.BuyExtension();
	}
}
