/*
 * Plays a hit splash at a given point and angle, then returns it to rest 0.4 seconds later.
 * Activation resets first, so a new hit cancels any pending timer and restarts the effect.
 */
using UnityEngine;
using System.Collections;

public class HitSplash : MonoBehaviour
{
    private Animator animator;
    private Transform selfTransform;

    private int hitParamHash = Animator.StringToHash("Hit");
    private int resetParamHash = Animator.StringToHash("Reset");

    private void Awake()
    {
        animator = GetComponent<Animator>();
        selfTransform = transform;
    }

    public void Activation(Vector2 location, float angle)
    {
        Reset();
        selfTransform.localEulerAngles = new Vector3(0, 0, angle);
        selfTransform.position = location;
        animator.SetTrigger(hitParamHash);
        StartCoroutine(Wait(0.4f));
    }

    private void Reset()
    {
        // Stops any pending Wait, so an older timer cannot cut a newer splash short.
        StopAllCoroutines();
        animator.SetTrigger(resetParamHash);
        // While idle, the splash sits at its parent's origin.
        selfTransform.localPosition = Vector2.zero;
    }

    private IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        Reset();
    }
}
