/*
 * Base class for scene tests. Its constructor sends console output into a buffer and loads the
 * scene through Host, and Dispose puts the previous writer back. Helpers find objects by name and
 * count printed lines. The assembly attribute runs tests one at a time because Console.Out and
 * Host are shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene for each test and captures what it prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Kept so Dispose can restore whatever writer was active before this test.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        // Redirect before loading so anything the scene prints while loading is captured too.
        Console.SetOut(output);
        Host.Load(GameScene.Build);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Output => output.ToString();

    /// <summary>
    /// Anchored with Multiline, this matches whole lines only, and \r? allows Windows line endings;
    /// a line printed twice counts 2, while a longer line containing it counts 0.
    /// </summary>
    protected int Count(string line) => Regex.Matches(Output, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline).Count;

    protected static GameObject Find(string name) => Host.Objects.First(o => o.name == name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static float Alpha(string name) => Get<SpriteRenderer>(name).color.a;

    protected static float Angle(string name) => Find(name).transform.localRotation.eulerAngles.z;

    protected static void Press(KeyCode key)
    {
        Host.Press(key);
        // One frame passes with the key held, so the scene sees it down before it is released.
        Host.Frame();
        Host.Release(key);
    }

    /// <summary>Intro, MainMenu, then a key starts the game.</summary>
    protected static void ToStartGame()
    {
        Host.Run(0.5f);
        Press(KeyCode.Space);
    }
}
