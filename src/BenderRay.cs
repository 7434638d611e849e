/*
 * Stretches and rotates a ray sprite, a child of a bender, so that each frame it spans from the
 * bender toward the ball. ActivateRay finds the ball through the parent's BaseBender, starts the
 * per-frame DrawRay loop and has the ball's LineRendering draw toward the bender. DeactivateRay
 * stops both and hides the object.
 */
using UnityEngine;
using System.Collections;

public class BenderRay : MonoBehaviour 
{
        private Transform selfTransform;
        private Transform benderTransform;
        private Transform ballTransform;
        private float angle;
        private float distance;
        private float selfXScale;
        private bool activated;

        private void Awake () {
                selfTransform = transform;
                benderTransform = selfTransform.parent.transform;
                // The authored x scale acts as a per-unit factor: the stretched scale is distance
                // times this value.
                selfXScale = selfTransform.localScale.x;
        }

        public void ActivateRay () {
                gameObject.SetActive (true);
                // Must be true before DrawRay starts, since the loop exits as soon as it is false.
                activated = true;
                ballTransform = benderTransform.GetComponent<BaseBender>().ball.transform;
                StartCoroutine (DrawRay ());
                // The ball's line of points is drawn toward the bender while the ray shows.
                ballTransform.GetComponent<LineRendering> ().StartDrawingLine (benderTransform.gameObject, Color.white);
        }

        public void DeactivateRay () {
                activated = false;
                ballTransform.GetComponent<LineRendering> ().StopDrawingLine ();
                // Deactivating the GameObject also stops its running coroutines.
                gameObject.SetActive (false);
        }

        private IEnumerator DrawRay () {
                while (activated) {
                        angle = StaticValues.Point_Origin_XaxisAngle (ballTransform.position, benderTransform.position);
                        distance = Vector2.Distance (ballTransform.position, benderTransform.position);
                        selfTransform.localScale = new Vector2 (distance * selfXScale, selfTransform.localScale.y);
                        selfTransform.localEulerAngles = new Vector3 (0, 0, angle);
                        // Shifts the ray along its own angle by a quarter of the distance minus
                        // the scaled length, e.g. distance 4 with selfXScale 0.5 gives length 2
                        // and an offset of 0.5.
                        selfTransform.localPosition = new Vector2 (Mathf.Cos (angle * StaticValues.DegToRad) * ((distance - (distance * selfXScale)) / 4),
                                                                   Mathf.Sin (angle * StaticValues.DegToRad) * ((distance - (distance * selfXScale)) / 4));
                        yield return null;
                }
        }
}
