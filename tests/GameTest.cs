using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start joins it: the scene of example/, with this test's own PlayerPrefs file
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test writes to its own prefs file, so a save from one test never reaches another test's
    /// start. Tests also run one at a time because the console and the game's statics are shared.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "freerunner-" + Guid.NewGuid() + ".json");

    /// <summary>
    /// One test sets Billing.Paid, so each test starts unpaid again.
    /// </summary>
    protected GameTest() { Billing.Paid = false; }

    /// <summary>
    /// File.Delete does not throw when the file is missing, so a test that never saved still
    /// disposes cleanly.
    /// </summary>
    public void Dispose() { File.Delete(prefs); }

    /// <summary>
    /// A start of the game: the scene loaded and its first frame run
    /// </summary>
    protected void Start()
    {
        Load();
        Engine.Step(Scene.FrameTime);
    }

    /// <summary>
    /// The scene loaded, before its first frame
    /// </summary>
    protected void Load() { Scene.Load(prefs); }

    /// <summary>
    /// Writes the save that the next start loads
    /// </summary>
    protected void Save(string key, string json)
    {
        // The path is set before the scene loads, so the key lands in the file the next start
        // reads.
        PlayerPrefs.FilePath = prefs;
        PlayerPrefs.SetString(key, json);
    }

    protected static T Get<T>() where T : MonoBehaviour { return Singleton<T>.GetInstance(); }
    protected static GameManager Game { get { return Get<GameManager>(); } }
    protected static PlayerController Player { get { return Get<IngameManager>().playerController; } }
    protected static T Window<T>(WINDOWSTYPES type) where T : WindowBase { return (T)Get<WindowManager>().Windows[(int)type]; }
    protected static bool Open(WINDOWSTYPES type) { return Window<WindowBase>(type).gameObject.activeSelf; }
    /// <summary>
    /// First throws if no source plays a clip of that name.
    /// </summary>
    protected static AudioSource Source(string clip) { return Get<SwapAudio>().gameObject.components.OfType<AudioSource>().First(s => s.clip.name == clip); }

    /// <summary>
    /// What the action prints on the console
    /// </summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        // The console is restored even when the action throws.
        try { action(); }
        finally { Console.SetOut(console); }
        return text.ToString();
    }

    /// <summary>
    /// From the main menu, a run of that many seconds to its game over
    /// </summary>
    protected static void RunToGameOver(float seconds)
    {
        Scene.Click("MAIN_MENU", "PlayGame");
        Scene.Wait(seconds);
        Scene.Hit();
    }
}
