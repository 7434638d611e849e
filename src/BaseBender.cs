/*
 * Holds the state that input and connection code read and write on whichever bender is attached to
 * the ball. This covers touch flags, whether it is the primary or secondary link, and empty
 * virtual hooks that subclasses fill in.
 */
using UnityEngine;

// Base Class for all Bender Types

public class BaseBender : MonoBehaviour
{
    //Declaration of variables
    public int ID;

    public bool activated;
    /// <summary>
    /// BenderControls only sets the released flags while this is true.
    /// </summary>
    public bool stillAttached;

    public GameObject ball;

    public BenderRay benderRay;
    public ActivationGlow activationGlow;

    /// <summary>
    /// Finger 0 sets the default flags and finger 1 the alternative ones.
    /// </summary>
    public bool defaultPressed;
    public bool defaultReleased;

    public bool alternativePressed;
    public bool alternativeReleased;


    public bool primaryBender;
    public bool secondaryBender;

    public Animator animatorComponent;

    public SoundEffectsBase soundEffects;

    public BallLife ballLife;

    public virtual void ActivateBender()
    {
    }

    public virtual void DeactivateBender()
    {
    }

    public virtual void DestroyConnection()
    {
    }


}
