using System;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene (the engine stand-in is static), with a frame step that
/// adds up to whole seconds exactly.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.Reset();
        Time.deltaTime = 1f / 64;
    }

    protected static T Add<T>(string name = "object", Component parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    protected static Camera AddMainCamera(Vector3 position)
    {
        var camera = Add<Camera>("camera");
        camera.tag = "MainCamera";
        camera.transform.position = position;
        return camera;
    }

    protected static void Run(int frames = 1)
    {
        EngineHost.Run(frames);
    }

    protected static void RunSeconds(float seconds)
    {
        EngineHost.Run((int)Math.Round(seconds / Time.deltaTime));
    }

    /// <summary>Runs frames until done holds, for at most about ten seconds of real time.</summary>
    protected static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++)
        {
            EngineHost.Run();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }
}
