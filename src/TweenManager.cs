/*
 * Callback targets for UI tweens. They can send a position or alpha tween back from its current
 * value to its original start, switch a menu collider on or off, or start the ball's death
 * sequence.
 */
using UnityEngine;

public class TweenManager : MonoBehaviour {

	private Vector3 fromV3;
	private Vector3 toV3;
	private float fromF;
	private float toF;


	public BallLife ballLife;



	void Start () {
		// This finds the object by its name, not by its tag.
		ballLife = GameObject.Find("Ball").GetComponent<BallLife>();
	}

	public void SetValueToBackPos(TweenPosition obj) {
		fromV3 = obj.to;
		toV3 = obj.from;

		// The start becomes the current value and the end becomes the old start. For example, a
		// tween from (0,0) to (100,0) that is now at (60,0) becomes a tween from (60,0) to (0,0).
		obj.SetStartToCurrentValue();
		obj.to = toV3;
		obj.ResetToBeginning();
	}
		
	
	public void SetValueToBackAlpha(TweenAlpha obj) {
		fromF = obj.to;
		toF = obj.from;
		
		obj.SetStartToCurrentValue();
		obj.to = toF;
		obj.ResetToBeginning();
	}


	public void SetMenuColliderOn(Collider coll){
		coll.enabled = true;
	}
	public void SetMenuColliderOff(Collider coll){
		coll.enabled = false;
		// Removes this same callback from the tween's finish list, so later completions of that
		// tween no longer run it.
		coll.GetComponent<UITweener>().RemoveOnFinished(new EventDelegate(this,StaticValues.setMenuColliderOff));
	}

	public void ActivateBallDeath(){
		ballLife.DeathSequence();
	}
}
