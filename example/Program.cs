using System;
using UnityEngine;
using Vuforia;

/// <summary>
/// Runs the LivePack scene as a user would go through it and prints what they see at each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        EngineHost.Load(typeof(LivePackMainUI).Assembly);
        var scene = new LivePackScene();
        Step("Start", scene, () => { });
        Step("About closed", scene, scene.ui.ClicCloseAboutOrTutoriel);
        Step("Marker A found", scene, () => scene.targetA.ReportStatus(TrackableBehaviour.Status.TRACKED));
        Step("Marker A lost", scene, () => scene.targetA.ReportStatus(TrackableBehaviour.Status.NOT_FOUND));
        Step("Marker B seen while A is locked", scene, () => scene.targetB.ReportStatus(TrackableBehaviour.Status.TRACKED));
        Step("Next face", scene, scene.ui.NextFace);
        Step("Marker B found", scene, () => scene.targetB.ReportStatus(TrackableBehaviour.Status.TRACKED));
        Step("Right pressed", scene, scene.right.Press);
    }

    static void Step(string what, LivePackScene scene, Action action)
    {
        action();
        EngineHost.Run();
        Console.WriteLine(what + ": " + scene.Seen());
    }
}
