/*
 * Keeps the ball within a vertical window from 5 units below to 13 units above the camera, with x
 * pinned to 0. Each time the camera drops below the generator's target height, it asks the
 * background generator to move the background.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    private Transform selfTransform;
    private Transform ballTransform;
    private BackgroundGenerator backgroundGenerator;

    public float backgroundTargetPos;


    private void Start ()
    {
        selfTransform = transform;
        ballTransform = GameObject.Find("Ball").transform;
        backgroundGenerator = GameObject.FindGameObjectWithTag("BackgroundGenerator").GetComponent<BackgroundGenerator>();
        backgroundTargetPos = backgroundGenerator.GetTargetPos();
	}
	
	private void Update ()
    {
        // For example, with the camera at y 0, a ball at y 20 moves the camera to 7, and a ball at
        // y -8 moves it to -3.
        if (ballTransform.position.y > selfTransform.position.y + 13.0f)
        {
            selfTransform.position = new Vector3(0, ballTransform.position.y - 13.0f, selfTransform.position.z);
        }
        else if (ballTransform.position.y < selfTransform.position.y - 5.0f)
        {
            selfTransform.position = new Vector3(0, ballTransform.position.y + 5.0f, selfTransform.position.z);
        }

        if (selfTransform.position.y < backgroundTargetPos)
        {
            backgroundGenerator.MoveBackground();
            // Reading the new target after each move means the next move waits until the camera
            // passes that target.
            backgroundTargetPos = backgroundGenerator.GetTargetPos();
        }
	}
}
