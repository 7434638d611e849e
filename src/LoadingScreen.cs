/*
 * Hides its object about one real-time second after it wakes. The wait counts
 * Time.realtimeSinceStartup, so it is unaffected by Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour 
{
        private float delay = 1.0f;
        
        private void Awake () {
                StartCoroutine(Delay (delay));
        }

        private IEnumerator Delay (float delay) {
                yield return WaitForRealSeconds(1f);            
                gameObject.SetActive (false);
        }
        
        /// <summary>
        /// Returning the started Coroutine lets Delay yield on it and resume only when Wait has
        /// finished.
        /// </summary>
        private Coroutine WaitForRealSeconds (float duration) {
                return StartCoroutine (Wait (duration));
        }
        
        private IEnumerator Wait (float _duration) {
                float startTime = 0;
                // In the scene with index 0 the start time stays 0, so the wait ends once 1 second
                // has passed since the application started, not since this object woke.
                if (Application.loadedLevel != 0) {
                        startTime = Time.realtimeSinceStartup;
                }
                while (Time.realtimeSinceStartup - startTime < _duration) {
                        yield return null;
                }
        }
}
