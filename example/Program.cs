// The example program: it does the engine's part for the game's scripts. It builds the scenes in
// code, runs the frames at 60 a second with a fixed step of 0.02 s, and reads a user's keys,
// touches and button clicks as typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// The length of one frame in seconds; wait turns its seconds into a number of frames of this
    /// length.
    /// </summary>
    const float frame = 1 / 60f;
    static readonly string[] keys = { "a", "d", "w", "s", "left", "right", "escape" };
    /// <summary>
    /// The order matters: Touch's offset is chosen by the index in this array.
    /// </summary>
    static readonly string[] swipes = { "up", "down", "left", "right" };

    public bool quit;

    /// <summary>
    /// Fills the scene list and starts scene 0.
    /// </summary>
    public Host()
    {
        SceneManager.scenes.Clear();
        // The list index is the scene number: 0 loading, 1 game, 2 platforms and 3 reset, which is
        // the range the load command accepts.
        SceneManager.scenes.AddRange(new Action[] { Scenes.Loading, Scenes.Game, Scenes.Platforms, Scenes.Reset });
        Application.quitting += () => quit = true;
        Loop.Load(0);
    }

    public static void Main()
    {
        var host = new Host();
        string line;
        // Input ends on quit or when ReadLine returns null at the end of the input.
        while (!host.quit && (line = Console.ReadLine()) != null)
            host.Run(line);
    }

    public void Run(string line)
    {
        // The line is split into at most the command and the rest of it. A blank line leaves no
        // words, so FirstOrDefault gives null and the line is skipped.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // The seconds are rounded to whole frames, so "wait 0.5" runs 30 frames. A
                // negative value, or one under half a frame, runs none, and the loop stops early
                // once quit is set.
                for (int i = (int)Math.Round(seconds / frame); i > 0 && !quit; i--)
                    Loop.Frame(frame);
                return;
            case "key" when keys.Contains(arg):
                Loop.PressKey(arg);
                Loop.Frame(frame);
                return;
            case "tap":
                Touch(new Vector3(0, 0, 0));
                return;
            case "swipe" when swipes.Contains(arg):
                int direction = Array.IndexOf(swipes, arg);
                // Each swipe is 200 pixels from the start: up is (0, 200), down (0, -200), left
                // (-200, 0) and right (200, 0).
                Touch(new Vector3(direction == 2 ? -200 : direction == 3 ? 200 : 0, direction == 0 ? 200 : direction == 1 ? -200 : 0, 0));
                return;
            case "click":
                Click(arg);
                return;
            case "show":
                Show(arg);
                return;
            case "vars":
                foreach (FieldInfo f in typeof(Variables).GetFields(BindingFlags.Public | BindingFlags.Static))
                    Console.WriteLine(f.Name + " = " + Describe(f.GetValue(null)));
                return;
            case "prefs":
                if (File.Exists(PlayerPrefs.file))
                    foreach (string saved in File.ReadAllLines(PlayerPrefs.file))
                        Console.WriteLine(saved);
                return;
            case "seed" when int.TryParse(arg, out int seed):
                UnityEngine.Random.InitState(seed);
                return;
            // The scene number must be within the list; after loading, one frame runs.
            case "load" when int.TryParse(arg, out int scene) && scene >= 0 && scene < SceneManager.scenes.Count:
                Loop.Load(scene);
                Loop.Frame(frame);
                return;
            case "quit":
                quit = true;
                return;
        }
        // This line is reached by unknown words and also by known commands whose guard fails, such
        // as "key q" or "wait x".
        Console.WriteLine("unknown command: " + line.Trim());
    }

    /// <summary>
    /// One touch from the middle of the screen by the given offset, then one frame.
    /// </summary>
    static void Touch(Vector3 offset)
    {
        var start = new Vector3(400, 300, 0);
        EasyTouch.Touch(start, start + offset);
        Loop.Frame(frame);
    }

    /// <summary>
    /// Calls a public method, as a button would, on an active object with that component, then
    /// runs one frame.
    /// </summary>
    static void Click(string target)
    {
        string[] parts = target.Split('.');
        // The target must be exactly "Type.Method". The first active object with a component of
        // that simple type name wins, so the order of Loop.objects decides when several match.
        Component component = parts.Length != 2 ? null : Loop.objects.Where(o => o.active)
            .SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == parts[0]);
        // Only a public instance method taking no parameters can match.
        MethodInfo method = component?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
        if (method == null)
        {
            Console.WriteLine("unknown button: " + target);
            return;
        }
        try
        {
            method.Invoke(component, null);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown by the method is unwrapped and reported, and the frame below
            // still runs.
            Loop.Report(e.InnerException, target);
        }
        Loop.Frame(frame);
    }

    static void Show(string name)
    {
        // The first object with exactly this name is taken, whether it is active or not.
        GameObject go = Loop.objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine("unknown object: " + name);
            return;
        }
        Console.WriteLine(name + ": " + (go.active ? "active" : "inactive") + " at " + go.transform.position);
        foreach (Component c in go.components)
        {
            // Only text, slider, image and animator components produce a line; for all others the
            // switch gives null, and they are skipped.
            string value = c switch
            {
                Text t => "text \"" + t.text + "\"",
                TextMesh t => "text \"" + t.text + "\"",
                Slider s => "value " + Describe(s.value) + " of " + Describe(s.maxValue),
                Image i => "fill " + Describe(i.fillAmount) + ", sprite " + i.sprite?.name,
                Animator a => "state " + a.state + string.Concat(a.bools.Select(b => ", " + b.Key + " " + b.Value)),
                _ => null
            };
            if (value != null)
                Console.WriteLine("  " + c.GetType().Name + ": " + value);
        }
    }

    static string Describe(object value)
    {
        // Floats keep up to three decimals, so 0.33333 prints as 0.333 and 2 prints as 2. A Unity
        // object that tests false prints "null", and so does a plain null.
        return value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : value is UnityEngine.Object o ? (o ? o.name : "null") : value?.ToString() ?? "null";
    }
}
