/*
 * Keeps an eye sprite on a circle of radius 0.17 around its parent's origin, raised by 0.1, placed
 * along the angle between the ball and the parent so it follows the ball each frame. The ball is
 * found once by tag in Awake.
 */
using UnityEngine;

public class Push_PullBenderEye : MonoBehaviour 
{
        private Transform ballTransform;
        private Transform selfTransform;
        private float angle;
        
        private void Awake () {
                ballTransform = GameObject.FindGameObjectWithTag ("Ball").transform;
                selfTransform = transform;
        }

        private void Update () {
                angle = StaticValues.Point_Origin_XaxisAngle (ballTransform.position, selfTransform.parent.position);
                selfTransform.localPosition = new Vector2 
                        (Mathf.Cos (angle * StaticValues.DegToRad) * 0.17f, Mathf.Sin (angle * StaticValues.DegToRad) * 0.17f + 0.1f);
        }
}
