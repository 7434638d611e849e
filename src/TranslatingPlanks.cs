/*
 * Shuttles an object along a fixed orientation. When it comes within 0.5 units of its target,
 * direction flips sign and the target swaps between its start and endingPos.
 */
using UnityEngine;

public class TranslatingPlanks : MonoBehaviour {

	private Vector2 startingPos;
	public Vector2 endingPos;
	private Vector2 targetPos;
	public float direction; //The direction the object will go. (1 or -1) 
	public Vector2 orientation;
	public float speed;
	private Transform selfTransform;
	
	void Awake () {
		targetPos = endingPos;
		selfTransform = transform;
		startingPos = (Vector2)selfTransform.position;
	}
	
	
	void Update () {
		// Only x and y are measured here. Movement is not aimed at the target, so it only turns
		// around if its path passes within 0.5 of the target.
		if(Vector2.Distance(selfTransform.position, targetPos) < 0.5f){
			direction *= -1;
			if (targetPos == startingPos)
			{
				targetPos = endingPos;
			}
			else 
			{
				targetPos = startingPos;	
			}
		}
		
		selfTransform.Translate(orientation*direction*speed*Time.deltaTime, Space.World);
	}
	
}
