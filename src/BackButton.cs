/*
 * On click, waits delay seconds of real time, then sets timeScale back to 1 and hides the parent
 * object; buttonPressed ignores further clicks until that is done.
 */
using UnityEngine;
using System.Collections;

public class BackButton : MonoBehaviour {

	private bool buttonPressed;
	public float delay = 0.2f;
	
	void OnClick()
	{
		if (!buttonPressed)
		{
			buttonPressed = true;
			StartCoroutine(Delay());
		}
	}

	IEnumerator Delay()
	{
		yield return WaitForRealSeconds (delay);
		Time.timeScale = 1;
		transform.parent.gameObject.SetActive(false);
		buttonPressed = false;
	}
	
	private Coroutine WaitForRealSeconds(float duration) {
		return StartCoroutine(Wait(duration));
	}
	
	private IEnumerator Wait(float _duration) {
		// Real time is used so the wait still ends while timeScale is 0.
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < _duration) {
			yield return null;
		}
	}
}
