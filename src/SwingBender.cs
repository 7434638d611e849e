/*
 * A bender that ties the ball to itself with a SpringJoint2D so it swings, and can boost that
 * swing. BenderCoroutine consumes input flags: a default press attaches at the current distance,
 * an alternative press while attached starts ForceToDir if the cooldown has passed, and a default
 * release while attached detaches. ForceToDir samples the ball's angle around the bender across
 * one physics step to see which way it is swinging, then pushes at right angles to the radius.
 */
using UnityEngine;
using System.Collections;

public class SwingBender : BaseBender
{
        public float forceToApply = 750;
        public float coolDown;
        private SpringJoint2D springJoint;
        private ConnectionReceiver ballConnection;
        /// <summary>
        /// Time of the last boost. Starting at 0 lets the first boost through once Time.time
        /// exceeds coolDown.
        /// </summary>
        private float lastActivation = 0;
        private int attachedHash = Animator.StringToHash ("Attached");

        private void Awake () {
                springJoint = gameObject.GetComponent<SpringJoint2D>();
                ID = Mathf.RoundToInt (transform.position.y) * 100 + Mathf.RoundToInt (transform.position.x);
                benderRay = transform.Find ("Ray").GetComponent<BenderRay> ();
                activationGlow = transform.Find ("ActivationGlow").GetComponent<ActivationGlow> ();
                animatorComponent = GetComponent<Animator> ();
                soundEffects = GetComponent<SoundEffectsBase>();
        }

        public override void ActivateBender () {
                activationGlow.Activation ();
                activated = true;
                ballConnection = ball.GetComponent<ConnectionReceiver> ();
                ballLife = ball.GetComponent<BallLife>();
                StartCoroutine (BenderCoroutine ());
        }

        public override void DeactivateBender () {
                activated = false;
                stillAttached = false;
                activationGlow.Deactivation ();
                if (primaryBender) {
                        primaryBender = false;
                        ballConnection.baseBender = null;
                        animatorComponent.SetBool (attachedHash, false);
                }
                if (secondaryBender) {
                        secondaryBender = false;
                        ballConnection.secondaryBender = null;
                }
                defaultPressed = false;
                defaultReleased = false;
                alternativePressed = false;
                alternativeReleased = false;
                ballLife = null;
        }

        private IEnumerator BenderCoroutine () {
                while (activated) {
                        if (defaultPressed) {
                                defaultPressed = false;
                                AttachPendulum ();
                        }
                        if (alternativePressed && stillAttached) {
                                alternativePressed = false;
                                alternativeReleased = false;
                                // E.g. coolDown 2 and a boost at time 10: presses are consumed but
                                // ignored until time passes 12.
                                if (Time.time > lastActivation + coolDown) {
                                        lastActivation = Time.time;
                                        StartCoroutine (ForceToDir ());
                                }
                        }
                        if (defaultReleased && stillAttached) {
                                defaultReleased = false;
                                DetachPendulum ();
                        }
                        yield return null;
                }
        }

        private void AttachPendulum () {
                stillAttached = true;
                ballConnection.stillAttached = true;
                springJoint.connectedBody = ball.rigidbody2D;
                // The joint's length becomes the current gap, so attaching does not pull the ball
                // in or push it out.
                springJoint.distance = Vector2.Distance (gameObject.transform.position, ball.transform.position);
                animatorComponent.SetBool (attachedHash, true);
                ballLife.SetCaughtState();
                soundEffects.PlayClipDefault();
                benderRay.ActivateRay ();
        }

        private void DetachPendulum () {
                stillAttached = false;
                ballConnection.stillAttached = false;
                springJoint.connectedBody = null;
                animatorComponent.SetBool (attachedHash, false);
                if (!ballConnection.wasHit) {
                        ballLife.SetFallingState();
                }
                benderRay.DeactivateRay ();
                soundEffects.PlayClipSeverConnection();
                ballConnection.CheckBenderProximity();
        }

        private IEnumerator ForceToDir () {
                float direction = 1;
                float angleFirstFrame = StaticValues.Point_Origin_XaxisAngle (ball.transform.position, gameObject.transform.position);
                // Waits one physics step so the ball's angle has a chance to change between
                // samples.
                yield return new WaitForFixedUpdate ();
                float angleSecondFrame = StaticValues.Point_Origin_XaxisAngle (ball.transform.position, gameObject.transform.position);
                // An increasing angle gives 1 and a decreasing one gives -1. Equal angles pass
                // both checks and end at -1.
                if (angleFirstFrame <= angleSecondFrame) {
                        direction = 1;
                }
                if (angleFirstFrame >= angleSecondFrame) {
                        direction = -1;
                }
                // Crossing 180 overrides the comparison: from above to below gives 1, and from
                // below to above gives -1.
                if (angleFirstFrame > 180 && angleSecondFrame < 180) {
                        direction = 1;
                }
                if (angleFirstFrame < 180 && angleSecondFrame > 180) {
                        direction = -1;
                }
                // DirPerpToMotion is called twice in the same step and returns the same angle both
                // times, giving a unit vector scaled by ±forceToApply.
                ball.rigidbody2D.AddForce (new Vector2 (Mathf.Cos (DirPerpToMotion()), Mathf.Sin (DirPerpToMotion())) * direction * forceToApply);
                soundEffects.PlayClipAlternative();
        }

        private float DirPerpToMotion () {
                // Subtracting 270 degrees, taken in radians, turns the radius by +90 degrees, e.g.
                // a ball angle of 0 gives the direction (0, 1).
                float angle = StaticValues.Point_Origin_XaxisAngle (ball.transform.position, gameObject.transform.position) * StaticValues.DegToRad - 270 * StaticValues.DegToRad;
                return angle;
        }

        public override void DestroyConnection () {
                if (stillAttached) {
                        DetachPendulum ();
                }
        }
}
