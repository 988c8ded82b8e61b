using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, and fails if a script threw (the engine logs and counts it).
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Engine.Reset();
    }

    public virtual void Dispose()
    {
        Assert.Equal(0, Engine.ExceptionCount);
    }

    protected static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 0.001f; t += 0.02f)
        {
            Engine.Frame(0.02f);
        }
    }

    /// <summary>
    /// An inactive object, so its scripts' fields can be set before Awake, as an inspector does.
    /// </summary>
    protected static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    protected static void Press(string input)
    {
        Engine.SetInput(input, true);
        Engine.Frame(0.02f);
        Engine.SetInput(input, false);
        Engine.Frame(0.02f);
    }
}
