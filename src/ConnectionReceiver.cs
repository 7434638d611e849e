/*
 * Handles the ball hitting walls and its links to up to two benders. A wall hit costs at most one
 * life per 0.1 seconds and shows the hit splash. It also cuts any active bender link and promotes
 * the secondary bender if there is one. One physics step later, it pushes the ball off the wall in
 * a randomised direction.
 */
using UnityEngine;
using System.Collections;

// Class that controls the Ball's links to Benders
//
// Some of the Ball's vital informations are also being held here

public class ConnectionReceiver : MonoBehaviour
{

    /// <summary>
    /// baseBender is the active link; secondaryBender is a spare that CheckBenderProximity
    /// promotes.
    /// </summary>
    public BaseBender baseBender;
    public BaseBender secondaryBender;

    private Transform selfTransform;

    public bool stillAttached;

    private BallLife ballLife;
    public bool wasHit;
    private HitSplash hitSplash;

    private void Awake()
    {
        selfTransform = transform;
        ballLife = GetComponent<BallLife>();
        hitSplash = GameObject.Find("HitSplash").GetComponent<HitSplash>();

    }

	private void OnCollisionEnter2D(Collision2D coll)
	{
	    if (coll.gameObject.CompareTag("Wall"))
	    {
	        // This angle, taken from the contact point and the ball's position, both orients the
	        // splash and sets the bounce direction.
	        float directionAngle = StaticValues.Point_Origin_XaxisAngle(coll.contacts[0].point, selfTransform.position);

            // wasHit blocks further life loss from repeated contacts until Wait clears it 0.1
            // seconds later.
            if(!wasHit)
            {
                ballLife.DeductLife();
                wasHit = true;
                hitSplash.Activation(coll.contacts[0].point, directionAngle);
                StartCoroutine(Wait());

            }

	        if (stillAttached)
	        {
	            baseBender.DestroyConnection();
	            CheckBenderProximity();
	        }

            StartCoroutine(BounceOffWall(directionAngle));
	    }
	}

    public void CheckBenderProximity()
    {
        if (secondaryBender)
        {
            baseBender.DeactivateBender();
            baseBender = secondaryBender;
            baseBender.primaryBender = true;
            baseBender.secondaryBender = false;
            secondaryBender = null;
        }
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.1f);
        wasHit = false;
        yield return new WaitForSeconds(0.2f);
        // After another 0.2 seconds, a ball with no bender attached goes back to its falling
        // animation state.
        if (!stillAttached) ballLife.SetFallingState();
    }

    private IEnumerator BounceOffWall(float angle)
    {
        // The push is applied after the next physics step, once the collision has been resolved.
        yield return new WaitForFixedUpdate();

        if (angle > 45.0f && angle < 135.0f) yield break;//for a dead shot just return so it bounces back the same way

        // Other angles are turned around and given a random spread. For example, 30 becomes
        // somewhere between 180 and 240 degrees, and a force of 100 is applied along that
        // direction.
        angle += 180 + Random.Range(-30.0f, 30.0f);

        selfTransform.rigidbody2D.AddForce(new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * 100.0f);
    }
}
