// The start: does Unity's part for the game. It loads the scene, runs its frames and takes
// commands from standard input, one a line, printing after each what the screen shows.
// The PlayerPrefs file: the first argument, else FREERUNNER_PREFS, else playerprefs.json here.
using System;
using System.Globalization;
using UnityEngine;

string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("FREERUNNER_PREFS") ?? "playerprefs.json";
Scene.Load(prefs);
Engine.Step(Scene.FrameTime);
Console.Write(Scene.Screen());

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    Console.WriteLine("> " + line);
    try
    {
        Func<int, float> n = i => float.Parse(words[i + 1], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait": Scene.Wait(n(0)); break;
            case "key": Scene.Key(Enum.Parse<KeyCode>(words[1])); break;
            case "drag": Scene.Drag(n(0), n(1), n(2), n(3)); break;
            case "tap": Scene.Drag(n(0), n(1), n(0), n(1)); break;
            case "click": Scene.Click(words[1], words[2]); break;
            case "hit": Scene.Hit(); break;
            default: throw new ArgumentException();
        }
        Console.Write(Scene.Screen());
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("Commands: wait S, key NAME, drag X1 Y1 X2 Y2, tap X Y, click OBJECT METHOD, hit");
    }
}
