/*
 * Once the main menu tween finishes, loads the scene numbered by the button's name after its sixth
 * character; a non-numeric suffix makes int.Parse throw.
 */
using UnityEngine;

public class LevelLoadingButton : MonoBehaviour {

	public TweenPosition mainMenuTweener;

	public void LoadLevel(){
		mainMenuTweener.AddOnFinished(new EventDelegate(this, "ChangeLevel"));
	}

	public void ChangeLevel(){
		Application.LoadLevel(int.Parse(gameObject.name.Substring(6)));
	}
}
