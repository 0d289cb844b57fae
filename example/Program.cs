/*
 * Runs the game's scenes without an engine window and drives them from text commands. Main points
 * EngineHost.BuildScene at Scenes.Build, loads the first scene, then loops over input lines. Each
 * command goes through Run, so an exception prints and the loop goes on. After every command,
 * Report compares a fresh Screen snapshot with the one kept from the last report, prints the
 * differences and returns the new snapshot. That return value must always be stored back in before
 * for the next round.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the game's scenes. It builds "Garage", wakes it, then reads
/// one command a line and prints what each changed on screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Both the thread default and the current culture are set, so parsing in wait and the fill
        // text in Describe use a dot on any machine; a fill of 0.25 prints as 0.250.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // This is set before the first LoadScene, so Garage and any scene loaded later by the load
        // command are printed and built through Scenes.
        EngineHost.BuildScene = scene =>
        {
            Console.WriteLine("scene " + scene);
            Scenes.Build(scene);
        };
        // The snapshot is taken before Garage loads, so the objects that loading shows are
        // reported as added.
        Dictionary<GameObject, string> before = Screen();
        Run(() => EngineHost.LoadScene("Garage"));
        before = Report(before);
        Console.WriteLine("Type help for the commands.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // With piped input the command is echoed, so the output reads as a transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            // Runs of spaces give no empty words. A blank line gives none and is skipped.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // quit leaves before Command, so it prints no report.
            if (words[0] == "quit") break;
            Run(() => Command(words));
            // Report also runs after an error, so changes made before the throw still show.
            before = Report(before);
        }
    }

    static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    static void Command(string[] words)
    {
        // arg is null when only the command word is given. show and prefs read null as "all".
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click":
                Tappable(arg).SendMessage("OnClick");
                EngineHost.Frame();
                break;
            case "press":
            case "release":
                // press and release send the same OnPress message, with true only for press.
                Tappable(arg).SendMessage("OnPress", words[0] == "press");
                EngineHost.Frame();
                break;
            case "call":
                // call uses Reachable, not Tappable, so a disabled collider or button does not
                // block it. A missing METHOD word throws IndexOutOfRangeException, which Run
                // prints.
                Call(Reachable(arg), words[2], words.Length > 3 ? words[3] : null);
                EngineHost.Frame();
                break;
            case "wait":
                // An argument such as 1.5 parses with the invariant culture whatever the current
                // one is.
                EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "show":
                // Without a name, every shown object is listed. With a name, that object is listed
                // even when hidden, marked (hidden).
                foreach (GameObject go in arg == null ? EngineHost.Objects.Where(Shown) : new[] { Find(arg) })
                    Console.WriteLine("  " + go.name + (Shown(go) ? "" : " (hidden)") + Describe(go));
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> pref in PlayerPrefs.All)
                    if (arg == null || pref.Key == arg)
                        Console.WriteLine("  " + pref.Key + " = " + pref.Value);
                break;
            case "load":
                SceneKit.AppStart();
                EngineHost.LoadScene(arg);
                break;
            case "help":
                Console.WriteLine("click NAME | press NAME | release NAME | call NAME METHOD [ARG] | wait SECONDS | show [NAME] | prefs [KEY] | load SCENE | quit");
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        // An unknown name throws ArgumentException, which Run prints as an error line.
        return EngineHost.FindAny(name) ?? throw new ArgumentException("no object named " + name);
    }

    /// <summary>
    /// A button of a hidden screen takes no tap, nor does a call from its event.
    /// </summary>
    static GameObject Reachable(string name)
    {
        GameObject go = Find(name);
        if (!Shown(go))
            throw new InvalidOperationException(name + " is not shown");
        return go;
    }

    /// <summary>
    /// A tap reaches an object only while it is shown and its collider and button are enabled, as in NGUI.
    /// </summary>
    static GameObject Tappable(string name)
    {
        GameObject go = Reachable(name);
        Collider collider = go.GetComponent<Collider>();
        UIButton button = go.GetComponent<UIButton>();
        // A missing collider or button skips that check, so an object with neither takes taps
        // whenever it is shown.
        if ((collider != null && !collider.enabled) || (button != null && !button.isEnabled))
            throw new InvalidOperationException(name + " takes no taps now");
        return go;
    }

    /// <summary>
    /// Calls a method of one of the object's scripts, as a button's event in the scene would.
    /// </summary>
    static void Call(GameObject go, string method, string arg)
    {
        // Scripts are searched in GetComponents order and, within each, in reflection order. Only
        // the first method with the given name is invoked: it must take one parameter when ARG is
        // given and none otherwise.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo m in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
                // The ARG text is converted to the parameter's type, so "3" becomes an int. A
                // value Convert cannot turn into that type throws, and Run prints it.
                object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
                try
                {
                    object result = m.Invoke(script, args);
                    // A method returning IEnumerator is started as a coroutine here; invoking it
                    // alone would run none of its body.
                    if (result is System.Collections.IEnumerator routine) script.StartCoroutine(routine);
                }
                catch (TargetInvocationException e)
                {
                    // Rethrowing the inner exception keeps its type and stack, so Run prints the
                    // script's own error rather than TargetInvocationException.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }
        throw new ArgumentException(go.name + " has no method " + method);
    }

    static bool Shown(GameObject go)
    {
        // activeInHierarchy is false when the object or any parent is inactive, so a child of a
        // hidden menu counts as not shown.
        return go.activeInHierarchy;
    }

    /// <summary>
    /// Report compares the returned text. A change in label text, fill (to three decimals), colour
    /// or playing clip therefore marks an object as changed. An object with none of these gives an
    /// empty string.
    /// </summary>
    static string Describe(GameObject go)
    {
        string text = "";
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.text != "") text += " \"" + label.text + "\"";
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null) text += " fill " + sprite.fillAmount.ToString("0.000") + " " + sprite.color;
        AudioSource sound = go.GetComponent<AudioSource>();
        if (sound != null && sound.isPlaying) text += " playing " + sound.clip?.name;
        return text;
    }

    static Dictionary<GameObject, string> Screen()
    {
        // Only shown objects enter the snapshot, so hiding an object removes its key.
        return EngineHost.Objects.Where(Shown).ToDictionary(go => go, Describe);
    }

    /// <summary>
    /// Prints the objects shown and hidden, and the texts changed, since the last report.
    /// </summary>
    static Dictionary<GameObject, string> Report(Dictionary<GameObject, string> before)
    {
        Dictionary<GameObject, string> now = Screen();
        foreach (KeyValuePair<GameObject, string> shown in now)
        {
            // "+" marks an object newly shown; "~" marks one shown both times whose description
            // changed.
            if (!before.TryGetValue(shown.Key, out string was))
                Console.WriteLine("+ " + shown.Key.name + shown.Value);
            else if (was != shown.Value)
                Console.WriteLine("~ " + shown.Key.name + shown.Value);
        }
        // Objects that are no longer in EngineHost.Objects are not printed as hidden.
        foreach (GameObject hidden in before.Keys.Where(go => !now.ContainsKey(go) && EngineHost.Objects.Contains(go)))
            Console.WriteLine("- " + hidden.name);
        return now;
    }
}
