// The start's input: each line is one piece of a player's input, turned into what a phone would give
// the engine, and the frames it needs are run.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    static Vector2 Center { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

    /// <summary>Runs one line; returns what it prints (show), or null.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        string[] args = words.Skip(1).ToArray();
        switch (words[0])
        {
            case "click": Click(args[0], args[1], args.Length > 2 ? string.Join(" ", args.Skip(2)) : null); break;
            case "swipe": Swipe(args[0]); break;
            case "tap": Tap(1); Host.Step(); break;
            case "doubletap": Tap(1); Tap(2); Host.Wait(0.35f); break;
            case "back": Host.SetKeyDown(KeyCode.Escape); Host.Step(); break;
            case "gui":
                Host.SetGuiClick(new Vector2(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture)));
                Host.Step();
                break;
            case "touch": Touch(args.Length > 1 ? args[0] : "DEF-hips", args.Length > 1 ? args[1] : args[0]); break;
            case "wait": Host.Wait(float.Parse(args[0], CultureInfo.InvariantCulture)); break;
            case "show": return Show();
            default: throw new ArgumentException("unknown command: " + words[0]);
        }
        return null;
    }

    /// <summary>A UI button: calls that public method on a component of the named active object.</summary>
    static void Click(string objectName, string method, string arg)
    {
        GameObject target = GameObject.Find(objectName) ?? throw new ArgumentException("no active object " + objectName);
        foreach (var component in target.GetComponents<Component>())
        {
            MethodInfo m = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            object[] values = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            m.Invoke(component, values);
            Host.Step();
            return;
        }
        throw new ArgumentException("no public method " + method + " on " + objectName);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(Transform)) return GameObject.Find(arg).transform;
        if (type.IsEnum) return Enum.Parse(type, arg);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static void Swipe(string direction)
    {
        Vector2 delta = direction == "left" ? new Vector2(-100, 0) : direction == "right" ? new Vector2(100, 0)
            : direction == "up" ? new Vector2(0, 100) : direction == "down" ? new Vector2(0, -100)
            : throw new ArgumentException("swipe left|right|up|down");
        Finger(TouchPhase.Began, Vector2.zero, 1);
        Finger(TouchPhase.Moved, delta, 1);
        Finger(TouchPhase.Ended, Vector2.zero, 1);
    }

    /// <summary>The touch begins on a frame with a physics step, so scripts reading it in FixedUpdate see it too.</summary>
    static void Tap(int tapCount)
    {
        if (!Host.FixedStepDue()) Host.Step();
        Finger(TouchPhase.Began, Vector2.zero, tapCount);
        Finger(TouchPhase.Ended, Vector2.zero, tapCount);
    }

    static void Finger(TouchPhase phase, Vector2 delta, int tapCount)
    {
        Host.SetTouch(new UnityEngine.Touch { phase = phase, position = Center, deltaPosition = delta, tapCount = tapCount });
        Host.Step();
    }

    /// <summary>The physics report that a met b: enter, stay and exit on both sides, a frame each.</summary>
    static void Touch(string a, string b)
    {
        GameObject first = FindByNameOrTag(a), second = FindByNameOrTag(b);
        foreach (var message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
        {
            Host.Trigger(first, second, message);
            Host.Step();
        }
    }

    static GameObject FindByNameOrTag(string name)
    {
        return GameObject.Find(name) ?? Host.ActiveObjects().FirstOrDefault(g => g.CompareTag(name))
            ?? throw new ArgumentException("no active object or tag " + name);
    }

    /// <summary>The game state, every active Text and what OnGUI drew.</summary>
    public static string Show()
    {
        var text = new StringBuilder();
        var manager = GameManager.instance;
        text.AppendLine("Scene: " + Host.LoadedScene + "  State: " + (manager ? manager.state.ToString() : "-")
            + (manager && manager.GameOver ? " (game over)" : ""));
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>()) text.AppendLine(t.name + ": " + t.text);
        foreach (var drawn in Host.GuiDrawn) text.AppendLine("GUI " + drawn);
        return text.ToString();
    }
}
