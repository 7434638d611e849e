// Stand-in for the Everyplay recording service: it keeps whether a recording runs, raises
// RecordingStopped when one stops, and says what the service would show; nothing is recorded.
using System;
using System.Globalization;

public static class Everyplay
{
    public delegate void RecordingStoppedDelegate();

    public static event RecordingStoppedDelegate RecordingStopped;

    static bool recording;

    public static bool IsRecording() { return recording; }

    /// <summary>Pausing is never asked for, so a recording is never paused.</summary>
    public static bool IsPaused() { return false; }

    public static void StartRecording()
    {
        recording = true;
        Console.WriteLine("[everyplay] recording started");
    }

    public static void StopRecording()
    {
        if (!recording) return;
        recording = false;
        Console.WriteLine("[everyplay] recording stopped");
        if (RecordingStopped != null) RecordingStopped();
    }

    public static void SetMetadata(string key, object value)
    {
        Console.WriteLine("[everyplay] metadata " + key + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    public static void Show() { Console.WriteLine("[everyplay] would show the community page"); }

    public static void PlayLastRecording() { Console.WriteLine("[everyplay] would play the last recording"); }

    public static void ShowSharingModal() { Console.WriteLine("[everyplay] would show the sharing dialog"); }

    internal static void Reset() { recording = false; }
}
