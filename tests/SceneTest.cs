using System;
using System.Diagnostics;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its scene as Unity loads one: objects under an inactive root, fields set, then Load.</summary>
public abstract class SceneTest
{
    protected const float Step = 0.1f;
    GameObject root;

    protected SceneTest() => NewScene();

    protected void NewScene()
    {
        EngineLoop.Clear();
        root = new GameObject("Scene");
        root.SetActive(false);
    }

    protected GameObject Add(string name, GameObject parent = null)
    {
        var added = new GameObject(name);
        added.transform.parent = (parent ?? root).transform;
        return added;
    }

    protected T Add<T>(string name, GameObject parent = null) where T : Component => Add(name, parent).AddComponent<T>();

    /// <summary>A window with its animator, hidden until the menu opens it.</summary>
    protected T AddWindow<T>(string label) where T : MenuWindow
    {
        var window = Add<T>(label);
        window.label = label;
        window.gameObject.AddComponent<Animator>();
        window.gameObject.SetActive(false);
        return window;
    }

    protected void Load() => root.SetActive(true);

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step); i++)
            EngineLoop.Step(Step);
    }

    /// <summary>Steps frames until the condition holds, for answers that come over the network.</summary>
    protected static void RunUntil(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
            EngineLoop.Step(Step);
        }
    }

    protected static bool Plays(Animator animator, string state) => animator.GetCurrentAnimatorStateInfo(0).IsName(state);
}
