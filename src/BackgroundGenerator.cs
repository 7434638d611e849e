/*
 * Decorates the level at startup and runs a two-piece scrolling backdrop. Start reads the vertical
 * span between the objects tagged UpperLimit and BottomLimit, snapped to multiples of 10. It
 * scatters bush and face instances down that span in alternating left and right columns under the
 * LevelGraphics object, then sets each listed cloud moving. Two background transforms are kept 48
 * units apart: MoveBackground leapfrogs one below the other, and GetTargetPos reports the lower
 * one. ResetMovingBackground restores the starting layout and writes that target into the main
 * camera's CameraMovement.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundGenerator : MonoBehaviour 
{
        // --Generated backgrounds--

        public bool drawBushes = true;
        public bool drawFaces = true;

        // Faces & Bushes 
        private float top;
        private float bottom;
        public GameObject backgroundBush;
        public List<GameObject> faces = new List<GameObject> ();
        private GameObject levelGraphics;

        // Clouds
        public List<GameObject> clouds = new List<GameObject> ();

        // Background Gradient & position reset
        public Transform background_1;
        public Transform background_2;
        /// <summary>
        /// Captured in Awake before either piece moves, so ResetMovingBackground can rebuild the
        /// layout from the scene's original height.
        /// </summary>
        private float backgroundStartingPos;

        private CameraMovement cameraMovement;

        // Infinite Background
        private bool firstToMove = true;

        private void Awake () {
                backgroundStartingPos = background_1.transform.position.y;
                // Camera.main must carry a CameraMovement component, because ResetMovingBackground
                // writes its target through this reference.
                cameraMovement = Camera.main.GetComponent<CameraMovement> ();
        }

        private void Start () {
                levelGraphics = GameObject.FindGameObjectWithTag ("LevelGraphics");
                // Dividing by 10, rounding and multiplying back snaps the limit to the nearest
                // multiple of 10, e.g. y 137.4 gives 13.74, then 14, then 140.
                top = Mathf.RoundToInt (GameObject.FindGameObjectWithTag ("UpperLimit").transform.position.y / 10) * 10;
                bottom = Mathf.RoundToInt (GameObject.FindGameObjectWithTag ("BottomLimit").transform.position.y / 10) * 10;
                // Bushes and faces are placed from top, bottom and levelGraphics, so they must
                // come after those three are read.
                if (drawBushes) {
                        BackgroundBushes ();
                }
                if (drawFaces) {
                        BackgroundFaces ();
                }
                // Each cloud moves from where it stands along the path set on its MovingClouds.
                foreach (GameObject cloud in clouds) {
                        MovingClouds movingCloud = cloud.GetComponent<MovingClouds> ();
                        movingCloud.StartMoving (cloud.transform.position, movingCloud.endingPos, movingCloud.orientation, movingCloud.direction, movingCloud.speed);
                }
        }

        private void BackgroundBushes () {
                // One bush per 40 units. With top 200 and bottom -200, count is 10 and row i sits
                // at 200 - 40i, from 160 down to -200. A span under 20 rounds to 0 and places
                // none.
                int count = Mathf.RoundToInt ((top - bottom) / 40);
                for (int i = 1; i <= count; i++) {
                        // Even rows sit near x -24.5, shifted right by a random amount between
                        // about -6.67 and 8.17. Odd rows mirror this near +24.5. Every row's y is
                        // jittered by up to about ±13.33 around its slot.
                        if (i % 2 == 0) { // even
                                GameObject instance = Instantiate (backgroundBush, 
                                                                   new Vector2 (-24.5f + Random.Range (-20f / 3, 49f / 6), top - i * (top - bottom) / count + 
                                                                 Random.Range (-20f / 3 * 2, 20f / 3 * 2)), Quaternion.identity) as GameObject;
                                instance.transform.parent = levelGraphics.transform; // via empty parent game Object
                        } else {
                                GameObject instance = Instantiate (backgroundBush, 
                                                                   new Vector2 (24.5f - Random.Range (-20f / 3, 49f / 6), top - i * (top - bottom) / count + 
                                                                      Random.Range (-20f / 3 * 2, 20f / 3 * 2)), Quaternion.identity) as GameObject;
                                instance.transform.parent = levelGraphics.transform; // via empty parent game Object
                        }
                }
        }

        private void BackgroundFaces () {
                // Faces are twice as dense as bushes, one per 20 units, with y jitter of about
                // ±6.67 and x pulled inward by up to about 6.13.
                int count = Mathf.RoundToInt ((top - bottom) / 20);
                for (int i = 1; i <= count; i++) {
                        if (i % 2 == 0) { // even
                                // The integer Random.Range excludes its upper bound, so any entry
                                // of faces can be chosen; an empty list makes this index throw.
                                GameObject instance = Instantiate (faces[Random.Range (0, faces.Count)], 
                                                                   new Vector2 (-24.5f + Random.Range (0, 49f/8), top - i*(top - bottom) / count + Random.Range (-20f / 3, 20f / 3)), Quaternion.identity) as GameObject;
                                // Left-column faces flip their x scale so they mirror the
                                // right-column ones, which keep the prefab's orientation.
                                instance.transform.localScale = new Vector3 (instance.transform.localScale.x * -1, instance.transform.localScale.y, instance.transform.localScale.z);
                                instance.transform.parent = levelGraphics.transform; // via empty parent game Object
                        } else {
                                GameObject instance = Instantiate (faces[Random.Range (0, faces.Count)], 
                                                                   new Vector2 (24.5f - Random.Range (0, 49f/8), top - i*(top - bottom) / count + Random.Range (-20f / 3, 20f / 3)), Quaternion.identity) as GameObject;
                                instance.transform.parent = levelGraphics.transform; // via empty parent game Object
                        }
                }
        }

        /* Tower/Camera Background Methods */
        public float GetTargetPos () {
                // The lower of the two pieces, by y.
                return Mathf.Min (background_1.transform.position.y, background_2.transform.position.y);
        }
        
        /// <summary>
        /// Each call moves one piece to 48 below the other, taking turns, so the backdrop extends
        /// downward one piece per call. From 0 and -48, the first call moves background_1 to -96
        /// and the next moves background_2 to -144.
        /// </summary>
        public void MoveBackground () {
                if (firstToMove) {
                        background_1.transform.position = new Vector3 (0, background_2.transform.position.y - 48, 0);
                        firstToMove = false;
                } else {
                        background_2.transform.position = new Vector3 (0, background_1.transform.position.y - 48, 0);
                        firstToMove = true;
                }
        }
        
        public void ResetMovingBackground () {
                background_1.transform.position = new Vector3 (0, backgroundStartingPos, 0);
                background_2.transform.position = new Vector3 (0, backgroundStartingPos - 48, 0);
                firstToMove = true;
                // After the reset background_2 is the lower piece, so the camera's target becomes
                // the starting height minus 48.
                cameraMovement.backgroundTargetPos = GetTargetPos ();
        }
}
