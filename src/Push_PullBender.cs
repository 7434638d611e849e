/*
 * A bender that, once connected, drives the ball at a fixed speed along the line between the ball
 * and the bender, with reverse choosing the sense. BenderCoroutine polls input flags each frame: a
 * default press connects, an alternative press while attached sets reverse to -1, an alternative
 * release sets it back to 1, and a default release while attached severs. While connected,
 * TranslateToBender rewrites the velocity every frame, so a change of reverse takes effect on the
 * next frame. DeactivateBender, SeverConnection and DestroyConnection all restore reverse to 1.
 */
using UnityEngine;
using System.Collections;


public class Push_PullBender : BaseBender
{
        public Rigidbody2D ballBody;
        /// <summary>
        /// Multiplies the speed of 5: 1 drives the ball one way along the line, -1 the other.
        /// </summary>
        public float reverse = 1.0f;

        private Transform ballTransform;
        private ConnectionReceiver ballConnection;
        public float direction;
        public Transform selfTransform;
        private int attachedHash = Animator.StringToHash ("Attached");

        private void Awake () {
                selfTransform = transform;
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
                reverse = 1;
        }
        
        private IEnumerator BenderCoroutine () {
                while (activated) {
                        if (defaultPressed) {
                                defaultPressed = false;
                                MakeConnection ();
                        }
                        if (alternativePressed && stillAttached) {
                                alternativePressed = false;
                                Push ();
                        }
                        if (alternativeReleased) {
                                alternativeReleased = false;
                                Pull ();
                        }
                        if (defaultReleased && stillAttached) {
                                defaultReleased = false;
                                SeverConnection ();
                        }
                        yield return null;
                }
        }
        
        private void MakeConnection () {
                stillAttached = true;
                ballConnection.stillAttached = true;
                ballTransform = ball.transform;
                ballBody = ball.rigidbody2D;
                // With gravity off and velocity cleared, only the velocity TranslateToBender sets
                // moves the ball.
                ballBody.gravityScale = 0;
                ballBody.velocity = Vector2.zero;
                StartCoroutine (TranslateToBender());
                animatorComponent.SetBool (attachedHash, true);
                ballLife.SetCaughtState();
                benderRay.ActivateRay ();
                soundEffects.PlayClipDefault(true);
        }
        
        private void SeverConnection () {
                ballConnection.stillAttached = false;
                stillAttached = false;
                // Resets reverse before the connection ends, so the next connection starts with
                // reverse 1.
                Pull ();
                ballBody.velocity = Vector2.zero;
                ballBody.gravityScale = 1;
                animatorComponent.SetBool (attachedHash, false);
                // The falling state is skipped when the receiver reports wasHit.
                if (!ballConnection.wasHit) {
                        ballLife.SetFallingState();
                }
                benderRay.DeactivateRay ();
                soundEffects.PlayClipSeverConnection();
                ballConnection.CheckBenderProximity();
        }
        
        private IEnumerator TranslateToBender () {
                // Ends once SeverConnection or DeactivateBender clears stillAttached.
                while (stillAttached) {
                        direction = StaticValues.Point_Origin_XaxisAngle (selfTransform.position, ballTransform.position);
                        // Unit vector from the angle, times 5 * reverse, so the speed is always 5.
                        ballBody.velocity = new Vector2 (Mathf.Cos (direction * StaticValues.DegToRad), Mathf.Sin (direction * StaticValues.DegToRad)) * (5 * reverse);
                        yield return null;
                }
        }
        
        private void Push () {
                reverse = -1;
        }
        
        private void Pull () {
                reverse = 1;
        }

        public override void DestroyConnection () {
                Pull ();
                if (stillAttached) {
                        SeverConnection ();
                }
        }
}
