// The start: does the Unity player's part. It loads scene 0, then reads one command a line from
// standard input (wait, click, press, release, set, show) until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Invariant culture keeps number parsing, the two-decimal fill and the Vector3 output
        // using a dot, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Scenes must be registered before Load, which picks scene 0 from Engine.Scenes with First
        // and throws on an empty list.
        Scenes.Register();
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command prints its error and the loop goes on; reflection calls wrap
            // errors in an inner exception, whose message is the useful one.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            // Each frame is 0.02 s, so wait 1 runs Math.Round(1 / 0.02) = 50 frames.
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
            case "press": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "release": Engine.Release(Enum.Parse<KeyCode>(words[1])); break;
            case "set":
                // set writes a public static field of VariableManager, converting the text to the
                // field's type, so the text 3 becomes the int 3 in an int field; an unknown name
                // gives a null field, and Main reports the error.
                var field = typeof(VariableManager).GetField(words[1]);
                field.SetValue(null, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "show": Console.WriteLine(Show(words[1])); break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }

    /// <summary>Calls a public method of the live component of that type, then runs one frame.</summary>
    static void Click(string target, string number)
    {
        var parts = target.Split('.');
        // Active objects sort first (false before true), and OrderBy otherwise keeps scene order,
        // so an inactive object's script is used only when no active one has that type name.
        var script = Engine.Objects.OrderBy(o => !o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == parts[0]);
        var method = script?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        if (method == null) { Console.WriteLine("no " + target + " here"); return; }
        // The optional number becomes the method's one int argument; with no number nothing is
        // passed, so the method must take no parameters.
        method.Invoke(script, number == null ? null : new object[] { int.Parse(number) });
        Engine.Frame();
    }

    public static string Show(string name)
    {
        var o = Engine.Objects.LastOrDefault(x => x.name == name);
        if (o == null) return "no object " + name;
        var line = name + (o.activeSelf ? " active" : " inactive");
        var text = o.GetComponent<Text>();
        if (text != null) line += " text \"" + text.text + "\"";
        var image = o.GetComponent<Image>();
        if (image != null) line += " sprite " + (image.sprite?.name ?? "none") + " fill " + image.fillAmount.ToString("0.00");
        line += " position " + o.transform.localPosition + " scale " + o.transform.localScale;
        var part = (Behaviour)o.GetComponent<Camera>() ?? o.GetComponent<Button>();
        if (part != null) line += part.enabled ? " enabled" : " disabled";
        return line;
    }
}
