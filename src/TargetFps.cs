using UnityEngine;

public class TargetFps : MonoBehaviour {

	/// <summary>
	/// Caps rendering at 60 frames per second.
	/// </summary>
	void Awake () {
		//Setting perfect fps on Iphone4s
		Application.targetFrameRate = 60;
	}
}
