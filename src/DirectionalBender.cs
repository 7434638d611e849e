/*
 * A trigger that kicks the ball in a fixed direction when the ball enters it. The direction is the
 * object's z rotation plus its parent's, plus 90 degrees; ActivateBender zeroes the velocity first
 * unless mixedVelocities is set. Entry fires at once unless the ball is attached with gravity off.
 * OnTriggerStay2D retries once the ball is free, and used limits it to one kick per entry.
 */
using UnityEngine;

public class DirectionalBender : BaseBender
{
        public float angle;
        public float force;
        public bool mixedVelocities;
        public bool used;
        private ConnectionReceiver receiver;

        private void Awake () {
                soundEffects = GetComponent<SoundEffectsBase>();
                // The +90 makes an unrotated bender push straight up: angle 90 gives the direction
                // (0, 1).
                angle =  transform.localEulerAngles.z + transform.parent.eulerAngles.z + 90;
        }

        public override void ActivateBender () {
                used = true;
                // With mixedVelocities set, the force adds to the ball's current motion instead of
                // replacing it.
                if (!mixedVelocities) {
                        ball.rigidbody2D.velocity = Vector2.zero;
                }
                ball.rigidbody2D.AddForce (new Vector2 (Mathf.Cos (angle * StaticValues.DegToRad), Mathf.Sin (angle * StaticValues.DegToRad)) * force);
                soundEffects.PlayClipDefault();
        }

        private void OnTriggerEnter2D (Collider2D obj) {
                if (obj.CompareTag ("Ball")) {
                        ball = obj.gameObject;
                        used = false;
                        receiver = obj.GetComponent<ConnectionReceiver> ();
                        // Fires now if the ball is free, or if it still has gravity even while
                        // attached.
                        if (!receiver.stillAttached || obj.rigidbody2D.gravityScale > 0) {
                                ActivateBender ();
                        }
                }
        }

        private void OnTriggerStay2D (Collider2D obj) {
                if (obj.CompareTag ("Ball")) {
                        if (!used) {
                                if (!receiver.stillAttached) {
                                        ActivateBender ();
                                }
                        }
                }
        }
}
