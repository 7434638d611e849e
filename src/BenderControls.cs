using UnityEngine;

// Class that handles touch inputs

public class BenderControls : MonoBehaviour
{
    //Declaration of variables

    public BaseBender baseBender;

    //On touch Event Begining

    public void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    //On touch Event ending

    public void OnDisable()
    {
        UnsubscribeEvent();
    }

    public void OnDestroy()
    {
        UnsubscribeEvent();
    }

    //Function that Unsubscribes from the events above

    public void UnsubscribeEvent()
    {
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    //Function that Handles TouchDown inputs

    public void On_TouchStart(Gesture gesture)
    {
        // Check if this bender is attached to the ball

        baseBender = gameObject.GetComponent<ConnectionReceiver>().baseBender;
        if (baseBender)
        {
            if (gesture.fingerIndex == 0)
            {
                baseBender.defaultPressed = true;
            }

            if (gesture.fingerIndex == 1)
            {
                baseBender.alternativePressed = true;
            }
        }
    }


    //Function that Handles TouchUP inputs

    public void On_TouchUp(Gesture gesture)
    {
        // Uses the bender saved at touch start, so a release goes to the bender that was pressed
        // even if the link changed since.
        if (baseBender)
        {
            // A release counts only while the bender is still attached.
            if (gesture.fingerIndex == 0 && baseBender.stillAttached)
            {
                baseBender.defaultReleased = true;
            }

            if (gesture.fingerIndex == 1 && baseBender.stillAttached)
            {
                baseBender.alternativeReleased = true;
            }
        }
    }
}
