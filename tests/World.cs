using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine world; Run steps it frame by frame.</summary>
public abstract class World : IDisposable
{
    protected World()
    {
        Host.Reset();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose() => Assert.Empty(Debug.errors);

    protected static void Run(float seconds, float frame = Program.Frame)
    {
        for (float t = 0; t < seconds - 1e-4f; t += frame) Host.Step(frame);
    }

    /// <summary>Loads the example's MainScene, runs its first frame and, if asked, clicks its start item.</summary>
    protected static void Load(bool start = true)
    {
        Program.Register();
        SceneManager.LoadScene("MainScene");
        Host.Step(Program.Frame);
        if (start) Pointer.Click(MainScene.StartItem);
    }

    protected static T Make<T>(string name = "object") where T : Component => new GameObject(name).AddComponent<T>();
}
