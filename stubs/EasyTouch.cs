// Stand-in for the EasyTouch touch library: the touch start and touch up events with the finger's index,
// raised by the host for each touch it is given.
public class Gesture
{
    public int fingerIndex;
}

public static class EasyTouch
{
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;
    public static event TouchUpHandler On_TouchUp;

    public static void RaiseTouchStart(int finger)
    {
        UnityEngine.Engine.RunPendingStarts();
        if (On_TouchStart != null) On_TouchStart(new Gesture { fingerIndex = finger });
    }

    public static void RaiseTouchUp(int finger)
    {
        UnityEngine.Engine.RunPendingStarts();
        if (On_TouchUp != null) On_TouchUp(new Gesture { fingerIndex = finger });
    }
}
