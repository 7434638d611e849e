/*
 * Actions for a menu's TweenPosition and related tweeners, called from tween or button events.
 * AddMovingPatternInside hooks SetMenuMovingPatternInside onto the tween's finish; that retargets
 * the tween to insidePos, unhooks itself and adds SetWaitValueBack, which swaps the tween's delay
 * with toWait on a later finish.
 */
using UnityEngine;

public class InterfaceMovement : MonoBehaviour {

	public Vector3 outsidePos;
	public Vector3 insidePos;
	private float fromWait;
	public float toWait;

	public UITweener tweener; //used for other objects with alpha tweener, updated after needed repurposing of this script

	/// <summary>
	/// Swaps delay and toWait, so repeated calls alternate between two delays; e.g. delay 0 and
	/// toWait 0.5 become 0.5 and 0.
	/// </summary>
	public void SetWaitValueBack(UITweener script){
		fromWait = script.delay;
		script.delay = toWait;
		toWait = fromWait;
	}
	
	public void SetMenuMovingPatternInside(){
		TweenPosition tester = GetComponent<TweenPosition>();
		tester.to = insidePos;
		EventDelegate del = new EventDelegate(this, "SetWaitValueBack");
		del.parameters[0].obj = tester;
		tester.AddOnFinished(del);
		tester.RemoveOnFinished(new EventDelegate(this, "SetMenuMovingPatternInside"));
	}

	public void SetMenuMovingPatternOutside(){
		GetComponent<TweenPosition>().to = outsidePos;
	}

	public void SetMenuMovingTargetInside(){
		GetComponent<TweenPosition>().to = insidePos;
	}

	public void AddMovingPatternInside(){
		GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(this, "SetMenuMovingPatternInside"));
	}

	public void DisableSelf(){
		gameObject.SetActive(false);
	}

	public void ActivateTweener(){
		tweener.enabled = true;
	}

	public void ActivateTweenerAndCollider(){
		tweener.enabled = true;
		tweener.collider.enabled = true;
	}

	public void DeactivateCollider(){
		collider.enabled = false;
	}
}
