// Stand-in for the NGUI interface library: tweens that play in real time and run their onFinished
// delegates, event delegates with parameters, buttons, labels and sprites. Only what the scripts call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>A method of a script, called by name with the parameters set on it.</summary>
public class EventDelegate
{
    public class Parameter
    {
        public object obj;
    }

    readonly MethodInfo method;

    public MonoBehaviour target { get; private set; }
    public string methodName { get; private set; }
    public Parameter[] parameters { get; private set; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
        method = Engine.Method(target.GetType(), methodName);
        parameters = method.GetParameters().Select(p => new Parameter()).ToArray();
    }

    public void Execute()
    {
        if (!target) return;
        try
        {
            method.Invoke(target, parameters.Select(p => p.obj).ToArray());
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    /// <summary>Two delegates match when they call the same method of the same target.</summary>
    public override bool Equals(object o)
    {
        EventDelegate d = o as EventDelegate;
        return d != null && d.target == target && d.methodName == methodName;
    }

    public override int GetHashCode() { return methodName.GetHashCode(); }

    /// <summary>Runs a list as it stands; a delegate may remove itself or add others meanwhile.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToList())
            if (list.Exists(x => ReferenceEquals(x, d))) d.Execute();
    }
}

/// <summary>Plays while enabled: waits delay seconds, then moves over duration seconds, both in real
/// time; at the end it sets the end value, disables itself and runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    float factor;
    float startFactor;
    float playStart = -1;

    public float delay;
    public float duration = 1;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    protected abstract void Sample(float f);

    void OnEnable() { playStart = -1; }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        if (playStart < 0)
        {
            playStart = now + delay;
            startFactor = factor;
        }
        if (now < playStart) return;
        factor = duration > 0 ? Mathf.Min(1, startFactor + (now - playStart) / duration) : 1;
        Sample(factor);
        if (factor >= 1)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void ResetToBeginning()
    {
        factor = 0;
        playStart = -1;
        Sample(0);
    }

    public abstract void SetStartToCurrentValue();

    public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }

    public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

    public override void SetStartToCurrentValue() { from = transform.localPosition; }
}

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;
    public float value = 1;

    protected override void Sample(float f) { value = Mathf.Lerp(from, to, f); }

    public override void SetStartToCurrentValue() { from = value; }
}

/// <summary>Runs its onClick list on the OnClick message.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
}
