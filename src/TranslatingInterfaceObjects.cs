/*
 * Bounces an object up and down in screen space, between the screen Y it had at Awake and
 * endingPos.y. Each frame it projects to screen pixels, steps Y toward the current target, and
 * projects back, keeping screen X.
 */
using UnityEngine;

public class TranslatingInterfaceObjects : MonoBehaviour {
	
	private Vector2 startingPos;
	public Vector2  endingPos;
	private Vector2 targetPos;
	public float speed;
	private Transform selfTransform;

	private Vector2 screenSpacePosition;
	public Camera camera; //Camera which translate to screenspace
	private float selfY; //The object position in the screenspace

	
	void Awake () {
		targetPos = endingPos;
		selfTransform =  transform;

		startingPos = camera.WorldToScreenPoint(selfTransform.position);
	}


	void Update () {

		screenSpacePosition = camera.WorldToScreenPoint(selfTransform.position);
		selfY = screenSpacePosition.y;
		// Within 10 pixels of the target, the target flips to the other end.
		if(Mathf.Abs(selfY - targetPos.y)<10){
			if (targetPos.y == startingPos.y){
				targetPos.y = endingPos.y;
			} else {
				targetPos.y = startingPos.y;	
			}
		}

		
		// Speed is in pixels per second. For example, 120 at 60 fps moves 2 pixels per frame.
		selfY = Mathf.MoveTowards(selfY,targetPos.y,speed*Time.deltaTime);

		selfTransform.position = camera.ScreenToWorldPoint(new Vector2(screenSpacePosition.x,selfY));
	}

}
