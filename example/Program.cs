// The start: builds the menu or a level and plays it from commands read from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Register has to run before Load, because Load looks up the scene by its position in the
        // list that Register fills.
        Scenes.Register();
        // No argument or "menu" gives build index 0. A whole number from 1 to 29 gives that level.
        // Anything else gives -1. For example, "7" gives 7, while "30", "0" and "abc" give -1. The
        // bounds match the 29 levels that Scenes.Register adds after the menu.
        int scene = args.Length == 0 || args[0] == "menu" ? 0 : int.TryParse(args[0], out var level) && level >= 1 && level <= 29 ? level : -1;
        if (scene < 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- [menu | N], N from 1 to 29");
            Environment.Exit(1);
        }
        // Load only builds the scene and sends Awake and OnEnable. No frame runs until a "wait"
        // command.
        Host.Load(scene);
        // The log already holds the "scene N NAME" line that Load added, so it is printed before
        // any command is read.
        PrintLog();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with '#' are skipped, so a command file can carry
            // notes. Because of this check, the line has at least one word when it is split below.
            if (line.Length == 0 || line.StartsWith('#')) continue;
            try
            {
                // RemoveEmptyEntries keeps doubled spaces from making empty words, so words[0] is
                // always the command.
                Console.WriteLine(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
            }
            catch (FormatException)
            {
                // int.Parse and float.Parse throw FormatException on text that is not a number.
                // Catching it here reports the line and keeps reading.
                Console.WriteLine("not a number in: " + line);
            }
            // The log is printed after every command, failed ones too, so any scene loads, links
            // or quits that the command set off are printed after its reply.
            PrintLog();
        }
    }

    static void PrintLog()
    {
        Host.Log.ForEach(Console.WriteLine);
        // The log is cleared after printing, so each entry is printed once.
        Host.Log.Clear();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way whatever the machine's locale is.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static string Run(string[] words)
    {
        // This joins the words from the given index on, so object names with spaces, such as
        // "Level 3", can be given.
        string rest(int from) => string.Join(' ', words.Skip(from));
        switch (words[0])
        {
            case "touch" when words.Length >= 4:
                // The phase is parsed ignoring case, so "began" and "Began" both work.
                if (!Enum.TryParse<TouchPhase>(words[2], true, out var phase)) return "unknown phase: " + words[2];
                Vector2 point;
                // Exactly five words with a number as the fourth are read as screen coordinates.
                // Anything else is read as an object name. For example, "touch 0 began Level 3"
                // has five words, but "Level" is not a number, so it names the object "Level 3".
                if (words.Length == 5 && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var x))
                    point = new Vector2(x, Number(words[4]));
                else
                {
                    var target = Host.Find(rest(3));
                    if (!target) return "no object named " + rest(3);
                    if (Scenes.ScreenPoint(target) is not Vector2 onScreen) return rest(3) + " is not on the screen";
                    point = onScreen;
                }
                // The touch is only queued. Scripts see it in the next frame, so a "wait" has to
                // follow.
                Host.Touch(int.Parse(words[1]), phase, point);
                return $"touch {words[1]} {phase} at {point}";
            case "tilt" when words.Length == 2:
                // Only the x of the tilt is set; y and z stay zero.
                Input.acceleration = new Vector3(Number(words[1]), 0, 0);
                return "tilt " + words[1];
            case "axis" when words.Length == 3:
                Host.SetAxis(words[1], Number(words[2]));
                return $"axis {words[1]} {words[2]}";
            case "screen" when words.Length == 3:
                Screen.width = int.Parse(words[1]);
                Screen.height = int.Parse(words[2]);
                return $"screen {Screen.width} x {Screen.height}";
            case "online" when words.Length == 2 && words[1] is "yes" or "no":
                Host.Online = words[1] == "yes";
                return "online " + words[1];
            // Result names are parsed ignoring case, as "failed", "skipped" or "finished".
            case "ad" when words.Length == 2 && Enum.TryParse<UnityEngine.Advertisements.ShowResult>(words[1], true, out var result):
                Host.AdResult = result;
                return "ad " + result;
            case "hit" when words.Length > 1:
                var other = Host.Find(rest(1));
                if (!other) return "no object named " + rest(1);
                // The other side of the collision is always the object named "Car".
                Host.Collide(Host.Find("Car"), other);
                return "hit " + other.name;
            case "wait" when words.Length == 2:
                // Host.Run turns seconds into 0.02 s frames and runs at least one. For example,
                // "wait 1" runs 50 frames and "wait 0.001" runs 1.
                Host.Run(Number(words[1]));
                return "waited " + words[1] + " s";
            case "show" when words.Length > 1:
                var shown = Host.Find(rest(1));
                return shown ? Show(shown) : "no object named " + rest(1);
            case "prefs":
                // Prefs is a sorted dictionary, so keys print in order. With no prefs this prints
                // an empty line.
                return string.Join('\n', Host.Prefs.Select(p => $"{p.Key} = {p.Value}"));
        }
        // This is also reached for a known command with the wrong number of words, because its
        // when guard fails.
        return "unknown command: " + string.Join(' ', words);
    }

    /// <summary>The object, then each field and property of each component on it, private ones too.</summary>
    static string Show(GameObject shown)
    {
        var text = $"{shown.name} active {shown.activeInHierarchy} position {shown.transform.position}";
        foreach (var component in shown.GetComponents<Component>())
        {
            text += "\n  " + component.GetType().Name;
            // This walks from the component's own type up to, but not including, Component. With
            // DeclaredOnly, each member is listed once, under the type that declares it.
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                // Fields whose names start with '<' are the hidden fields behind auto-properties.
                // They are skipped because the properties are listed below.
                foreach (var field in type.GetFields(declared).Where(f => !f.Name.StartsWith('<')))
                    text += $"\n    {field.Name} = {Value(field.GetValue(component))}";
                // Indexers are skipped, since GetValue with no index arguments cannot read them.
                foreach (var property in type.GetProperties(declared).Where(p => p.GetIndexParameters().Length == 0))
                    text += $"\n    {property.Name} = {Value(property.GetValue(component))}";
            }
        }
        return text;
    }

    /// <summary>
    /// Strings are matched before IEnumerable, or a string would print as a list of chars. Lists
    /// recurse through Value. Floats keep up to three decimals, so 0.12345 gives "0.123" and 2
    /// gives "2".
    /// </summary>
    static string Value(object value) => value switch
    {
        null => "null",
        Component component => component ? component.gameObject.name : "null",
        UnityEngine.Object unityObject => unityObject.name ?? unityObject.GetType().Name,
        string text => text,
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Value)) + "]",
        float number => number.ToString("0.###", CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
