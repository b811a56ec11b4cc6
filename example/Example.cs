// Does Unity's part for the app: registers its scenes and prefabs, loads Splash, runs frames, and
// turns the commands typed on standard input into a phone's taps, swipes and camera sightings.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

public static class Example
{
    /// <summary>
    /// Reads commands from standard input one line at a time until the input ends or a trimmed line
    /// reads quit. The data folder is the word after --data, or "data" when that flag is absent.
    /// </summary>
    public static void Main(string[] args)
    {
        int data = Array.IndexOf(args, "--data");
        Start(data >= 0 ? args[data + 1] : "data");
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
        {
            // Each command is echoed before its output, so a transcript shows which command
            // printed what.
            Console.WriteLine("> " + line);
            // Any exception a command throws, such as a missing argument, a number that will not
            // parse, or a path Find cannot match, only prints its message, so one bad line does
            // not end the session.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        // Reached on quit or at the end of input; it unloads the scene and saves the PlayerPrefs
        // into the data folder.
        Engine.Quit();
    }

    public static void Start(string dataPath)
    {
        // Registration comes first because Engine.LoadScene accepts only registered names. Open
        // then resets the engine's objects and loads the saved PlayerPrefs before any scene runs.
        Scenes.Register();
        Engine.Open(dataPath);
        SceneManager.LoadScene("Splash");
        // Scenes are built only inside Engine.Frame, so these five frames (0.1 / 0.02) build
        // Splash and run its Start before the first command is read.
        Run("wait 0.1");
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm. A blank line gives no first word
        // and falls to the null case. Arguments are single words, so a set value cannot contain a
        // space.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var vuMarks = TrackerManager.Instance.GetStateManager().GetVuMarkManager();
        switch (w.FirstOrDefault())
        {
            case "wait":
                var clock = Stopwatch.StartNew();
                // A wait is counted in 20 ms frames: "wait 0.5" runs 0.5 / 0.02 = 25 frames, and
                // "wait 0.01" rounds to none.
                for (int frame = 1; frame <= Math.Round(Number(w[1]) / 0.02); frame++)
                {
                    Engine.Frame();
                    // Sleeping until frame × 20 ms after the start, rather than a flat 20 ms,
                    // keeps frames on real time. If frame 3 ends at 70 ms, no sleep follows and
                    // the lag does not pile up; Math.Max keeps the sleep from going negative.
                    Thread.Sleep(Math.Max(0, frame * 20 - (int)clock.ElapsedMilliseconds));
                }
                break;
            case "tap":
                var button = Find(w[1]);
                // An inactive button, or one with no Tap or no click action, does nothing and
                // prints nothing.
                if (button.activeInHierarchy) button.GetComponent<Tap>()?.click?.Invoke();
                break;
            case "scroll":
                var view = Find(w[1]);
                // The view's first child is treated as its scrolling content. The amount is added
                // to its y, and then the view's scroll action runs so the page can react to the
                // new position.
                var content = view.transform.GetChild(0).GetComponent<RectTransform>();
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + Number(w[2]));
                view.GetComponent<Tap>().scroll();
                break;
            case "swipe":
                if (!directions.TryGetValue(w[1], out var way)) throw new ArgumentException("no direction " + w[1]);
                // Without a length, a swipe covers half the screen along its axis. On a 1080 by
                // 1920 screen, "swipe left" gives 540, so the finger moves from x 810 through 540
                // to 270, at y 960.
                float length = w.Length > 2 ? Number(w[2]) : (way.x != 0 ? Screen.width : Screen.height) / 2f;
                // Began, Moved and Ended each get a frame of their own, so a script that polls
                // touches sees one phase per Update.
                foreach (var (phase, t) in new[] { (TouchPhase.Began, -0.5f), (TouchPhase.Moved, 0f), (TouchPhase.Ended, 0.5f) })
                {
                    Engine.SetTouches(new Touch { phase = phase, position = new Vector2(Screen.width / 2f + way.x * t * length, Screen.height / 2f + way.y * t * length) });
                    Engine.Frame();
                }
                break;
            case "see":
                vuMarks.See(ulong.Parse(w[1]));
                break;
            case "lose":
                vuMarks.Lose(ulong.Parse(w[1]));
                break;
            case "set":
                // The syntax is "set path Type.member value". The component is matched by its bare
                // class name and the first match wins; First throws when none matches.
                var component = Find(w[1]).GetComponents<Component>().First(c => c.GetType().Name == w[2].Split('.')[0]);
                var field = component.GetType().GetField(w[2].Split('.')[1]);
                var property = component.GetType().GetProperty(w[2].Split('.')[1]);
                // The value is converted to the field's type, or to the property's type when no
                // public field has that name. Only types Convert.ChangeType handles, such as
                // numbers, bools and strings, can be set, and the invariant culture reads "0.5"
                // the same under any locale.
                var value = Convert.ChangeType(w[3], field?.FieldType ?? property.PropertyType, CultureInfo.InvariantCulture);
                if (field != null) field.SetValue(component, value);
                else property.SetValue(component, value);
                break;
            case "screen":
                Engine.SetScreen(int.Parse(w[1]), int.Parse(w[2]));
                break;
            case "show":
                Console.WriteLine(SceneManager.GetActiveScene().name);
                // When an object is named, only its subtree prints; otherwise every root of the
                // active scene prints, after the scene's name.
                foreach (var root in w.Length > 1 ? new[] { Find(w[1]) } : SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, 0);
                break;
            case "prefs":
                // Engine.Prefs comes sorted by key, and invariant formatting prints floats with a
                // dot, so outputs from different runs compare line by line.
                foreach (var pref in Engine.Prefs) Console.WriteLine(pref.Key + "=" + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// The way a swipe's finger moves; up is towards a larger y, as Unity's touches count it.
    /// </summary>
    static readonly Dictionary<string, Vector2> directions = new Dictionary<string, Vector2>
    {
        ["left"] = new Vector2(-1, 0), ["right"] = new Vector2(1, 0), ["up"] = new Vector2(0, 1), ["down"] = new Vector2(0, -1)
    };

    /// <summary>
    /// The first object, active ones before inactive, whose path ends with path.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Inactive objects are included, so hidden pages can still be found, set and shown.
        var all = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(root => root.transform.GetComponentsInChildren<Transform>(true));
        // Wrapping both sides in slashes matches whole names only: "videos/content" matches
        // "Canvas/videos/content", but "ideos/content" matches nothing.
        var found = all.Where(t => ("/" + PathOf(t) + "/").EndsWith("/" + path + "/")).Select(t => t.gameObject).ToList();
        return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault() ?? throw new ArgumentException("no object " + path);
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    static void Show(GameObject g, int depth)
    {
        var line = new string(' ', 2 * depth) + g.name;
        // An object that is switched off itself prints as inactive and its children are skipped,
        // so nothing under a hidden parent prints as live.
        if (!g.activeSelf)
        {
            Console.WriteLine(line + " (inactive)");
            return;
        }
        var rect = g.GetComponent<RectTransform>();
        line += " pos=" + Pair(rect.anchoredPosition.x, rect.anchoredPosition.y) + " size=" + Pair(rect.sizeDelta.x, rect.sizeDelta.y);
        line += " scale=" + Text(rect.localScale.x) + " rot=" + Text(rect.localRotation.eulerAngles.z);
        var text = g.GetComponent<Text>();
        if (text != null) line += " text=\"" + text.text + "\" color=" + Colour(text.color);
        var image = g.GetComponent<Image>();
        if (image != null) line += " color=" + Colour(image.color);
        var camera = g.GetComponent<Camera>();
        if (camera != null) line += " fov=" + Text(camera.fieldOfView);
        var mesh = g.GetComponent<MeshRenderer>();
        if (mesh != null) line += " material=" + mesh.material?.name + " enabled=" + mesh.enabled;
        Console.WriteLine(line);
        foreach (Transform child in g.transform) Show(child.gameObject, depth + 1);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// At most three decimals, with trailing zeros dropped: 2 prints "2", 0.25 prints "0.25", and
    /// 1/3 prints "0.333".
    /// </summary>
    static string Text(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);

    static string Pair(float a, float b) => "(" + Text(a) + ", " + Text(b) + ")";

    static string Colour(Color c) => "(" + Text(c.r) + ", " + Text(c.g) + ", " + Text(c.b) + ", " + Text(c.a) + ")";
}
