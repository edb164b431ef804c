using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world, with its own PlayerPrefs file and the log kept in memory.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected readonly StringWriter log = new StringWriter();

    protected World()
    {
        Host.NewWorld();
        Host.PrefsFile = prefsFile;
        Debug.Out = log;
        MApplication.CurrentLevel = 1;
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }

    /// <summary>A new object in the scene, under parent when given, with one component of type T.</summary>
    protected static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    protected static GameObject Make(string name, GameObject parent = null) => Make<Transform>(name, parent).gameObject;
}
