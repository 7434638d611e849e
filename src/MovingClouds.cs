/*
 * Moves a cloud back and forth between two points indefinitely once StartMoving is called. Each
 * frame it translates along orientation, scaled by direction, speed and frame time. Within 0.5
 * units of its target it flips direction and swaps the target between the start and end points.
 * The path is only followed if orientation times the initial direction points from start toward
 * end.
 */
using UnityEngine;
using System.Collections;

public class MovingClouds : MonoBehaviour 
{
        private Vector2 startingPos;
        public Vector2 endingPos;
        private Vector2 targetPos;
        public float direction;
        public Vector2 orientation;
        public float speed;
        private Transform selfTransform;

        public void StartMoving (Vector2 _startingPos, Vector2 _endingPos, Vector2 _orientation, float _direction, float _speed) {
                startingPos = _startingPos;
                endingPos = _endingPos;
                orientation = _orientation;
                direction = _direction;
                speed = _speed;
                // The first leg heads to endingPos.
                targetPos = endingPos;
                selfTransform = transform;
                StartCoroutine (Move ());
        }

        private IEnumerator Move () {
                while (true) {
                        if (Vector2.Distance (selfTransform.position, targetPos) < 0.5f) {
                                direction *= -1;
                                if (targetPos == startingPos) {
                                        targetPos = endingPos;
                                } else {
                                        targetPos = startingPos;
                                }
                        }
                        // Translate uses the object's local axes by default, so a rotated cloud
                        // moves along its rotated orientation.
                        selfTransform.Translate (orientation * direction * speed * Time.deltaTime);
                        yield return null;
                }
        }
}
