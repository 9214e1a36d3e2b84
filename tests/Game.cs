// Drives the example's scenes through the engine stand-in, as a player would.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game {
    /// <summary>
    /// xUnit makes a new instance per test, so this gives each test a silenced, reset Host with the
    /// scenes registered again; the assembly runs tests one at a time since they share the static
    /// Host.
    /// </summary>
    protected Game() {
        Host.Output = _ => { };
        Host.Reset();
        Scenes.Register();
    }

    protected static GameManager Manager => GameManager.Instance;
    protected static SceneData Data => GameManager.Instance.Data;
    protected static BardEvents Events => GameManager.Instance.BardEventSystem;

    /// <summary>Loads the scene and runs its first frame.</summary>
    protected static void Load(string scene) {
        Host.Load(scene);
        Host.Step();
    }

    /// <summary>The village after its intro: the player stands at the gate, (0, 0).</summary>
    protected static void AfterIntro() {
        Load("Village");
        Host.Run(6);
    }

    /// <summary>
    /// Holds the key across the whole run, so scripts see it held for the given seconds, 0.2 by
    /// default, before release.
    /// </summary>
    protected static void Press(KeyCode key, float seconds = 0.2f) {
        Host.Hold(key);
        Host.Run(seconds);
        Host.Release(key);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    /// <summary>
    /// First throws when no transform has that name.
    /// </summary>
    protected static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;

    protected static int Heard(string clip) => Host.Printed.Count(line => line == "♪ " + clip);

    /// <summary>
    /// Reads a private instance field by reflection; a wrong name gives null from GetField and so a
    /// NullReferenceException.
    /// </summary>
    protected static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
}

public class FloatComparer : IEqualityComparer<float> {
    public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.001f;
    /// <summary>
    /// Every float hashes to 0 because values within the 0.001 tolerance must hash alike for the
    /// comparer to hold.
    /// </summary>
    public int GetHashCode(float f) => 0;
}
