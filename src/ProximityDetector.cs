/*
 * A trigger on a child of a bender that hands the ball to that bender when the ball comes into
 * range. A free ball drops both its primary and secondary benders and takes this one as primary. A
 * ball already attached to a different bender keeps that primary and takes this one as secondary,
 * replacing any earlier secondary. Leaving the trigger deactivates the bender only when it was
 * serving as secondary.
 */
using UnityEngine;

public class ProximityDetector : MonoBehaviour
{
        private BaseBender bender;

        private void Awake () {
                bender = transform.parent.GetComponent<BaseBender>();
        }

        private void OnTriggerEnter2D (Collider2D obj) {
                if (obj.CompareTag ("Ball")) {
                        ConnectionReceiver ballConnection = obj.GetComponent<ConnectionReceiver> ();
                        if (ballConnection.stillAttached) {
                                // IDs are compared, so entering the current primary's own range
                                // changes nothing.
                                if (ballConnection.baseBender.ID != bender.ID) {
                                        if (ballConnection.secondaryBender) {
                                                ballConnection.secondaryBender.DeactivateBender ();
                                        }
                                        // The slot and ball are assigned before ActivateBender,
                                        // which reads bender.ball; the role flag is set
                                        // afterwards.
                                        ballConnection.secondaryBender = bender;
                                        bender.ball = obj.gameObject;
                                        bender.ActivateBender ();
                                        bender.secondaryBender = true;
                                }
                        } else {
                                if (ballConnection.baseBender) {
                                        // Each bender's DeactivateBender empties its own slot on
                                        // the receiver, so both slots are clear before this bender
                                        // claims the primary one.
                                        ballConnection.baseBender.DeactivateBender ();
                                }
                                if (ballConnection.secondaryBender) {
                                        ballConnection.secondaryBender.DeactivateBender ();
                                }
                                ballConnection.baseBender = bender;
                                bender.ball = obj.gameObject;
                                bender.ActivateBender ();
                                bender.primaryBender = true;
                        }
                }
        }

        private void OnTriggerExit2D (Collider2D obj) {
                if (obj.CompareTag ("Ball")) {
                        if (bender.secondaryBender) {
                                bender.DeactivateBender ();
                        }
                }
        }
}
