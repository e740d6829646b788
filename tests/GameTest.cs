using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine from the example's scene builders, with the main menu loaded.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Register();
        Restart("en-US");
    }

    /// <summary>
    /// Starts the game afresh with that system language, up to the main menu.
    /// </summary>
    protected static void Restart(string culture)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Engine.Reset();
        Engine.Start(Scenes.Persistent);
        Engine.Wait(5);
    }

    /// <summary>
    /// Loads the level and lets the fade end, or stops as soon as it is built, before its Starts.
    /// </summary>
    protected static void LoadLevel(bool settle = true)
    {
        PersistentScene.Instance.LoadLevelAsync(Scenes.Level);
        FrameUntil(() => Find("Player") != null);
        if (settle)
        {
            Engine.Wait(3);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds; fails past 10 s.
    /// </summary>
    protected static void FrameUntil(Func<bool> condition)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 600, "Still waiting after 10 s");
            Engine.Frame();
        }
    }

    protected static GameObject Find(string name) => Program.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static void Click(string name) => Program.Click(Find(name));

    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    protected static void Put(string name, float x, float y, float z) => Find(name).transform.position = new Vector3(x, y, z);

    /// <summary>
    /// Holds a stick pushed by (dx, dy) for the given time, then lets go.
    /// </summary>
    protected static void Hold(string stick, float dx, float dy, float seconds)
    {
        Program.Touch(Get<CreateJoystick>(stick), dx, dy);
        Engine.Wait(seconds);
        Program.Run(new[] { "release", stick });
    }
}
