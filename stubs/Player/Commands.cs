// The user's taps and the scene buttons' calls, typed on standard input (part of the Unity player stand-in; see README).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Reads lines on a thread of its own, so the loop never waits for them, and runs one line between two frames:
/// click NAME, call NAME TYPE.METHOD [ARG], wait N, look, quit.</summary>
public class Commands
{
    private readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
    private int waiting;

    public Commands(TextReader input)
    {
        var reader = new Thread(() =>
        {
            string line;
            while ((line = input.ReadLine()) != null) lines.Enqueue(line);
        });
        reader.IsBackground = true;
        reader.Start();
    }

    /// <summary>Called between two frames: counts down a wait, else runs the next line typed, if any.</summary>
    public void RunNext()
    {
        if (waiting > 0) waiting--;
        else if (lines.TryDequeue(out string line)) Run(line);
    }

    /// <summary>Runs one line; a line that can't be run is answered with one line and the game goes on.</summary>
    public void Run(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0) return;
        Console.WriteLine("> " + line.Trim());
        string verb = words[0].ToLowerInvariant();
        if (verb == "wait" && words.Count == 2 && int.TryParse(words[1], out int frames) && frames >= 0) waiting = frames;
        else if (verb == "look" && words.Count == 1) Look();
        else if (verb == "quit" && words.Count == 1) Application.Quit();
        else if (verb == "click" && words.Count == 2) Click(words[1]);
        else if (verb == "call" && (words.Count == 3 || words.Count == 4)) Call(words[1], words[2], words.Count == 4 ? words[3] : null);
        else Console.WriteLine("Player: not understood: " + line.Trim() + " (click NAME, call NAME TYPE.METHOD [ARG], wait N, look, quit)");
    }

    /// <summary>Words split on spaces; a word with spaces stands in double quotes.</summary>
    private static List<string> Split(string line)
    {
        var words = new List<string>();
        string rest = line.Trim();
        while (rest.Length > 0)
        {
            int end = rest[0] == '"' ? rest.IndexOf('"', 1) : rest.IndexOf(' ');
            if (end < 0) end = rest.Length;
            words.Add(rest[0] == '"' ? rest.Substring(1, Math.Max(0, end - 1)) : rest.Substring(0, end));
            rest = rest.Substring(Math.Min(rest.Length, end + 1)).TrimStart();
        }
        return words;
    }

    /// <summary>The active object of that name, or path Parent/Child (as GameObject.Find takes it, from any parent).</summary>
    private static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found != null || !name.Contains('/')) return found;
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>())
            .Where(t => t.gameObject.activeInHierarchy && ("/" + PathOf(t)).EndsWith("/" + name.TrimStart('/'))).Select(t => t.gameObject).FirstOrDefault();
    }

    private static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    /// <summary>A tap: pointer down, up and click to the object's handlers (its Button's onClick among them).</summary>
    private static void Click(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            Console.WriteLine("Player: no active object " + name);
            return;
        }
        var tap = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
        bool down = ExecuteEvents.Execute<IPointerDownHandler>(target, tap, (h, e) => h.OnPointerDown((PointerEventData)e));
        bool up = ExecuteEvents.Execute<IPointerUpHandler>(target, tap, (h, e) => h.OnPointerUp((PointerEventData)e));
        bool click = ExecuteEvents.Execute<IPointerClickHandler>(target, tap, (h, e) => h.OnPointerClick((PointerEventData)e));
        if (!down && !up && !click) Console.WriteLine("Player: " + name + " takes no tap");
    }

    /// <summary>What a scene's button calls: the public method of a component on the object, with its one argument.</summary>
    private static void Call(string name, string method, string arg)
    {
        GameObject target = Find(name);
        int dot = method.LastIndexOf('.');
        Type type = dot > 0 ? SceneBuilder.FindType(method.Substring(0, dot)) : null;
        Component component = target != null && type != null ? target.GetComponent(type) : null;
        if (component == null)
        {
            Console.WriteLine(target == null ? "Player: no active object " + name : "Player: " + name + " holds no " + (dot > 0 ? method.Substring(0, dot) : method));
            return;
        }
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == method.Substring(dot + 1)))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length != (arg == null ? 0 : 1) || arg != null && !TryConvert(arg, ps[0].ParameterType, out object _)) continue;
            object[] args = arg == null ? new object[0] : new[] { Convert(arg, ps[0].ParameterType) };
            try
            {
                object result = m.Invoke(component, args);
                if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)component).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        Console.WriteLine("Player: " + type.Name + " has no public method " + method.Substring(dot + 1) + (arg == null ? " without argument" : " taking " + arg));
    }

    private static bool TryConvert(string arg, Type type, out object value)
    {
        value = null;
        try { value = Convert(arg, type); return true; }
        catch (FormatException) { return false; }
        catch (InvalidCastException) { return false; }
        catch (OverflowException) { return false; }
    }

    private static object Convert(string arg, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, arg);
        if (type == typeof(string) || type == typeof(object)) return arg;
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The open scene's active objects that hold the game's components, and the texts shown.</summary>
    private static void Look()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("Look: scene " + scene.buildIndex + " (" + scene.name + ")");
        IEnumerable<Transform> shown = scene.GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>()).Where(t => t.gameObject.activeInHierarchy);
        foreach (Transform t in shown)
        {
            var types = t.GetComponents<MonoBehaviour>().Where(c => c.GetType().Assembly == typeof(LoadData).Assembly).Select(c => c.GetType().Name).ToList();
            if (t.GetComponent<Button>() is Button b && b.interactable) types.Add("Button");
            if (types.Count > 0) Console.WriteLine("  " + t.name + ": " + string.Join(", ", types));
        }
        var texts = shown.Select(t => t.GetComponent<Text>()).Where(x => x != null && !string.IsNullOrEmpty(x.text)).Select(x => x.name + "=" + x.text);
        Console.WriteLine("  texts: " + string.Join(", ", texts));
    }
}
