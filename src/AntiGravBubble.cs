/*
 * Makes the object pulse by scaling it back and forth between its starting X scale and
 * XscaleTarget, at stepPulse units per second. The same value is used for X and Y, so the shape
 * keeps its proportions.
 */
using UnityEngine;

public class AntiGravBubble : MonoBehaviour
{

    private Transform selfTransform;

    public float XscaleTarget;
    public float stepPulse;

    private float XscaleInit;
    private float Xscale;
    private float currentTarget;
    
    // Use this for initialization
    void Start ()
    {
        selfTransform = transform;
        XscaleInit = selfTransform.localScale.x;

        Xscale = XscaleInit;
        currentTarget = XscaleTarget;
    }
    
    // Update is called once per frame
    void Update ()
    {
        Xscale = Mathf.MoveTowards(Xscale, currentTarget, stepPulse * Time.deltaTime);

        // Once the scale reaches the current target, the target switches to the other end. For
        // example, with a start of 1, a target of 1.5 and stepPulse 0.5, each swing takes one
        // second.
        if (Mathf.Approximately(Xscale, currentTarget))
        {
            if (currentTarget == XscaleTarget)
            {
                currentTarget = XscaleInit;
            }
            else if (currentTarget == XscaleInit)
            {
                currentTarget = XscaleTarget;
            }
        }

        selfTransform.localScale = new Vector2(Xscale, Xscale);
    }
}
