using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the objects that its scene would hold on an empty engine, steps it, and ends
/// with no exception logged by the game's code.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Host.Reset();
        AlternateAdCall.lastPlacement = null;
        TorlaRa.AndroidInAppPurchases.payNext = false;
    }

    public void Dispose() => Assert.Empty(Host.errors);

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    protected static GameObject Inactive(string name)
    {
        GameObject go = Make(name);
        go.SetActive(false);
        return go;
    }

    protected static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
        Make(name, tag).AddComponent<T>();

    protected static Button ButtonOff(string name)
    {
        var b = Add<Button>(name);
        b.interactable = false;
        return b;
    }
}
