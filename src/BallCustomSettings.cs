/*
 * Optionally caps the ball's speed by clamping its Rigidbody2D velocity to maxVelocityMagnitude
 * every frame while the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class BallCustomSettings : MonoBehaviour
{

    public bool clampedVelocity;
    public float maxVelocityMagnitude;

    private Rigidbody2D selfRigidBody;

    private void Awake ()
    {
        selfRigidBody = transform.rigidbody2D;

        // clampedVelocity is read only here, so changing it after Awake does not start or stop the
        // clamping.
        if (clampedVelocity) StartCoroutine(ConstantSpeed());
    }

    private IEnumerator ConstantSpeed()
    {
        while (true)
        {
            selfRigidBody.velocity = Vector2.ClampMagnitude(selfRigidBody.velocity, maxVelocityMagnitude);
            yield return null;
        }
    }
}
