// The start: registers the build settings, loads the start menu and plays the commands typed on
// standard input, one a line, as the player's keyboard and mouse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main blocks on standard input, so frames run only when a command asks for them and the game
/// stands still between commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// The Application.quitting handler sets this, and the read loop checks it before each line, so
    /// no input after a quitting command is read.
    /// </summary>
    private static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        SceneManager.sceneLoaded += scene => Console.WriteLine("scene " + scene.name);
        Scenes.Register();
        SceneManager.LoadScene(0);
        // At 0.02 s a frame, this is two frames.
        Host.Run(0.04f); // the load, then the menu's first frame

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without output; when Play returns
            // false, the line is printed back as unknown.
            if (line != "" && !line.StartsWith("#") && !Play(line))
                Console.WriteLine("unknown command: " + line);
        }
        if (quit)
            Console.WriteLine("quit");
    }

    private static bool Play(string line)
    {
        // The split gives at most two parts: the first word is the command and the rest is one
        // argument, so "show Main Camera" gives the argument "Main Camera".
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            // The axis stays at -1, 1 or 0 across all later frames until the next hold.
            case "hold" when arg == "left" || arg == "right" || arg == "none":
                Input.horizontal = arg == "left" ? -1 : arg == "right" ? 1 : 0;
                return true;
            // The invariant culture makes the dot the decimal sign, so "wait 1" runs 50 frames; a
            // number that does not parse falls through to the unknown-command message.
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Host.Run(seconds);
                return true;
            // The key name must match a KeyCode name exactly, and the key counts as down only for
            // the one frame run here, because every frame ends by releasing all keys.
            case "press" when Enum.GetNames<KeyCode>().Contains(arg):
                Input.Press(Enum.Parse<KeyCode>(arg));
                Host.Frame();
                return true;
            // Only active objects are searched, and one frame runs after the click so its effects
            // are processed before the next command.
            case "click" when arg != null:
                Button button = Find(arg)?.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no button " + arg);
                else
                {
                    button.Click();
                    Host.Frame();
                }
                return true;
            // With no argument, this prints one summary line for each active object, in creation
            // order.
            case "show" when arg == null:
                foreach (GameObject go in Host.objects.Where(o => o.activeInHierarchy))
                    Console.WriteLine(string.Join("  ", Summary(go)));
                return true;
            case "show":
                Show(arg);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gives the first active object with exactly this name, in the order of Host.objects, or null.
    /// </summary>
    private static GameObject Find(string name) => Host.objects.Find(o => o.activeInHierarchy && o.name == name);

    /// <summary>
    /// Name, position, and what is not default.
    /// </summary>
    private static IEnumerable<string> Summary(GameObject go)
    {
        yield return go.name + " " + go.transform.position;
        foreach (Component c in go.components)
        {
            // The state is printed only when it is not the first, default state, and of the bools
            // only those that are true.
            if (c is Animator a)
            {
                if (a.state != null && a.state != a.states[0])
                    yield return "state " + a.state.name;
                foreach (string b in a.bools.Where(b => b.Value).Select(b => b.Key))
                    yield return b;
            }
            if (c is SpriteRenderer s && s.color.a < 1)
                yield return "alpha " + s.color.a.ToString(CultureInfo.InvariantCulture);
            if (c is TMP_Text t && t.text != "")
                yield return "text \"" + t.text + "\"";
            if (c is Behaviour behaviour && !behaviour.enabled)
                yield return "disabled " + c.GetType().Name;
        }
    }

    private static void Show(string name)
    {
        // An active object with this name wins; otherwise an inactive one is shown and flagged as
        // inactive.
        GameObject go = Find(name) ?? Host.objects.Find(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine(go.name + " " + go.transform.position + (go.activeInHierarchy ? "" : " inactive") + " angles " + go.transform.eulerAngles);
        foreach (Component c in go.components)
        {
            // Only public instance fields of simple types are listed, so links to other objects
            // and components are left out.
            IEnumerable<string> fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => Simple(f.FieldType)).Select(f => f.Name + "=" + Format(f.GetValue(c)));
            // An animator keeps its state, bools and pending triggers in fields that are not
            // simple, so they are added by hand; a null state prints as "state=".
            if (c is Animator a)
                fields = fields.Append("state=" + a.state?.name).Concat(a.bools.Select(b => b.Key + "=" + b.Value))
                    .Concat(a.triggers.Select(t => t + " (trigger)"));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", fields));
        }
    }

    private static bool Simple(Type t) =>
        t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3);

    /// <summary>
    /// Floats get at most three decimals and a dot, so 58.861f prints 58.861 and 0.9f prints 0.9;
    /// null prints as empty text.
    /// </summary>
    private static string Format(object value) => value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : value + "";
}
