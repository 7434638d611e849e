/*
 * A bender that catches the ball, holds it still, and later releases it with the velocity it had
 * when caught, possibly mirrored. ActivateBender caches the ball's components and starts
 * BenderCoroutine, which each frame consumes input flags: a default press calls Catch, an
 * alternative press while attached calls SwapPlaces, and a default release calls Release.
 * DeactivateBender clears the flags and empties whichever ConnectionReceiver slot this bender
 * held. DestroyConnection releases only if the ball is still held.
 */
using UnityEngine;
using System.Collections;


public class MomentumBender : BaseBender
{
        private Transform selfTransform;
        private ConnectionReceiver ballConnection;
        private Vector2 tempVelocity;
        private TrailMaker ballTrailMaker;
        /// <summary>
        /// Hashed once so each SetBool call skips the string lookup.
        /// </summary>
        private int attachedHash = Animator.StringToHash ("Attached");

        private void Awake () {
                selfTransform = transform;
                // Packs the rounded position into one number, e.g. (3.4, 12.6) gives 13 * 100 + 3
                // = 1303. ProximityDetector compares these IDs to tell benders apart.
                ID = Mathf.RoundToInt (selfTransform.position.y) * 100 + Mathf.RoundToInt (selfTransform.position.x);
                benderRay = selfTransform.Find ("Ray").GetComponent<BenderRay> ();
                activationGlow = transform.Find ("ActivationGlow").GetComponent<ActivationGlow> ();
                animatorComponent = GetComponent<Animator> ();
                soundEffects = GetComponent<SoundEffectsBase>();
        }

        public override void ActivateBender () {
                activationGlow.Activation ();
                activated = true;
                ballConnection = ball.GetComponent<ConnectionReceiver> ();
                ballLife = ball.GetComponent<BallLife>();
                ballTrailMaker = ball.GetComponent<TrailMaker> ();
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
                ballTrailMaker = null;
                ballLife = null;
                defaultPressed = false;
                defaultReleased = false;
                alternativePressed = false;
                alternativeReleased = false;
        }

        private IEnumerator BenderCoroutine () {
                // The loop ends on the first frame after DeactivateBender clears activated.
                while (activated) {
                        if (defaultPressed) {
                                defaultPressed = false;
                                Catch ();
                        }
                        if (alternativePressed && stillAttached) {
                                alternativePressed = false;
                                alternativeReleased = false;
                                SwapPlaces ();
                        }
                        if (defaultReleased) {
                                defaultReleased = false;
                                Release ();
                        }
                        yield return null;
                }
        }

        private void Catch () {
                stillAttached = true;
                ballConnection.stillAttached = true;
                // Saved here so Release can give the ball back its incoming velocity.
                tempVelocity = ball.rigidbody2D.velocity;
                ball.collider2D.isTrigger = true;
                // Velocity is zeroed while the body is briefly kinematic, with gravity already
                // off, so the ball hangs in place once isKinematic is cleared.
                ball.rigidbody2D.isKinematic = true;
                ball.rigidbody2D.gravityScale = 0;
                ball.rigidbody2D.velocity = Vector2.zero;
                ball.rigidbody2D.isKinematic = false;
                animatorComponent.SetBool (attachedHash, true);
                ballLife.SetCaughtState();
                benderRay.ActivateRay ();
                soundEffects.PlayClipDefault();
        }

        private void Release () {
                stillAttached = false;
                ballConnection.stillAttached = false;
                // Undoes the trigger flag set in Catch so the ball collides normally again.
                if (ballConnection.collider2D.isTrigger) {
                        ballConnection.collider2D.isTrigger = false;
                }
                ball.rigidbody2D.velocity = tempVelocity;
                ball.rigidbody2D.gravityScale = 1;
                animatorComponent.SetBool (attachedHash, false);
                ballLife.SetFallingState();
                benderRay.DeactivateRay();
                soundEffects.PlayClipSeverConnection();
                // Runs after stillAttached is cleared on both the bender and the receiver.
                ballConnection.CheckBenderProximity();
        }

        private void SwapPlaces () {
                // Mirrors the ball's x across the bender and keeps its y, e.g. bender x 2 and ball
                // x 5 put the ball at -1.
                ball.transform.position = new Vector2 (selfTransform.position.x + 
                                                      (selfTransform.position.x - ball.transform.position.x), ball.transform.position.y);
                ballTrailMaker.NewDummyPosition ();
                // Flipping the stored x velocity makes the later Release send the ball the
                // mirrored way.
                tempVelocity = new Vector2 (tempVelocity.x * -1, tempVelocity.y);
                soundEffects.PlayClipAlternative();
        }
        public override void DestroyConnection () {
                if (stillAttached) {
                        Release ();
                }
        }
}
