/*
 * Ends the level when the ball enters the exit's trigger. It marks the level finished, puts the
 * ball in its caught state, freezes it and opens the end menu with the remaining life. It also
 * spins its first child every frame.
 */
using UnityEngine;

// Class for the Exit Objective Object

public class EndObjective : MonoBehaviour
{

    private MenuActivation menuActivation;
    private Transform childTransform;
    public float direction = -1;
    public float rotationSpeed = 5;

    private void Awake()
    {
        menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
        childTransform = transform.GetChild(0).transform;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Ball"))
        {
            BallLife ball = coll.GetComponent<BallLife>();
            ball.LevelFinished();
            ball.SetCaughtState();
            coll.rigidbody2D.isKinematic = true;

            menuActivation.ActivateEndMenu(ball.currentLife);
        }
    }

    private void Update()
    {
        // Turns by rotationSpeed times direction degrees each frame; a negative direction reverses
        // the spin.
        childTransform.Rotate(Vector3.forward, rotationSpeed * direction);
    }
}
