// The start: loads Title, then reads commands from standard input, one a line, echoing each.
// Log lines go to standard error, the commands' output to standard output.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The writer Play received; Run and Show print to it, so Play sets it before any command runs.
    /// </summary>
    static TextWriter output;

    public static int Main() { return Play(Console.In, Console.Out); }

    /// <summary>Loads Title and runs the commands read from input, writing their output.</summary>
    public static int Play(TextReader input, TextWriter writer)
    {
        output = writer;
        // With the invariant culture, float.Parse in tap and wait reads "0.5" with a dot, and the
        // slider's "0.##" writes one, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The builders are set before Title loads, so they are in place for that first load.
        Engine.SceneBuilder = Scenes.Build;
        Engine.PrefabBuilder = Scenes.BuildPrefab;
        Engine.Safe(() => Engine.LoadScene("Title"));
        Engine.Step();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // The echo comes before the quit check, so "quit" itself is echoed too.
            output.WriteLine("> " + line);
            if (line == "quit") break;
            Engine.Safe(() => Run(line));
        }
        // This line is reached both at the end of input and after quit.
        Engine.Safe(() => Engine.Broadcast("OnApplicationPause", true));
        return 0;
    }

    static void Run(string line)
    {
        // Empty entries are dropped, so runs of spaces act as one. The trimmed line is never empty
        // here, so words[0] exists.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Arg gives null past the end. For example, "show" alone has Arg(1) null, so Show gets a
        // null path.
        string Arg(int i) { return words.Length > i ? words[i] : null; }
        // Rest rejoins the words from i with single spaces: "type Box hi   there" gives Rest(2) as
        // "hi there".
        string Rest(int i) { return string.Join(" ", words.Skip(i)); }
        switch (words[0])
        {
            case "scene":
                Engine.LoadScene(Arg(1));
                Engine.Step();
                break;
            case "click":
                Deliver(Arg(1), Arg(2), g =>
                {
                    // A click on an object that isn't clickable sends nothing, but Deliver still
                    // runs its frame afterwards.
                    if (!Engine.Clickable(g)) return;
                    g.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                    foreach (UIButton button in Engine.ComponentsOf(g).OfType<UIButton>()) EventDelegate.Execute(button.onClick);
                });
                break;
            case "press":
            case "release":
                Deliver(Arg(1), Arg(2), g =>
                {
                    if (Engine.Clickable(g)) g.SendMessage("OnPress", words[0] == "press", SendMessageOptions.DontRequireReceiver);
                });
                break;
            case "type":
                Deliver(Arg(1), null, g => g.GetComponent<UIInput>().Submit(Rest(2)));
                break;
            case "tag":
                GameObject.Find(Arg(1)).tag = Arg(2);
                break;
            case "tap":
                Engine.RunStarts();
                Input.Tap(float.Parse(Arg(1)), float.Parse(Arg(2)));
                Engine.Step();
                UICamera.TapEmptyScreen(float.Parse(Arg(1)), float.Parse(Arg(2)));
                break;
            case "send":
                object value = null;
                // The value is an int when everything after the method parses as one, otherwise
                // that text. "send Obj SetCount 5" passes 5, and "send Obj SetName a b" passes "a
                // b". With no third word the value stays null.
                if (Arg(3) != null) value = int.TryParse(Rest(3), out int n) ? (object)n : Rest(3);
                // Unlike click and press, this uses SendMessage's default options, which require a
                // receiver.
                Deliver(Arg(1), null, g => g.SendMessage(Arg(2), value));
                break;
            case "wait":
                // Math.Round rounds halves to even, so 2.5 frames runs 2. A zero or negative count
                // runs none.
                int frames = (int)Math.Round(float.Parse(Arg(1)) / Engine.FrameTime);
                for (int i = 0; i < frames; i++) Engine.Step();
                break;
            case "show":
                Show(Arg(1));
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // Runs the pending Starts, finds the object (made on use if the missing scene or prefab held it),
    // adds the script the prefab would have carried and lets its Start run, then passes the input
    // and runs a frame.
    static void Deliver(string path, string script, Action<GameObject> input)
    {
        Engine.RunStarts();
        GameObject g = GameObject.Find(path).gameObject;
        if (script != null && Engine.ComponentsOf(g).All(c => c.GetType().Name != script))
        {
            g.GetComponent(script);
            Engine.Step();
        }
        input(g);
        Engine.Step();
    }

    static void Show(string path)
    {
        Transform under = null;
        if (path != null)
        {
            under = Engine.FindPath(path);
            if (under == null) { output.WriteLine("not found: " + path); return; }
        }
        // Each object ActiveObjects yields makes one line: its path, then the values of its
        // labels, inputs, sprites and sliders, in component order.
        foreach (GameObject g in Engine.ActiveObjects(under))
        {
            string text = Engine.PathOf(g.transform);
            foreach (Component c in Engine.ComponentsOf(g))
            {
                // A sprite without an atlas prints as "sprite=:name". A slider at 0.333 prints
                // "slider=0.33", and at 1 it prints "slider=1".
                if (c is UILabel label) text += " label=\"" + label.text + "\"";
                else if (c is UIInput input) text += " input=\"" + input.value + "\"";
                else if (c is UISprite sprite) text += " sprite=" + (sprite.atlas == null ? "" : sprite.atlas.name) + ":" + sprite.spriteName;
                else if (c is UISlider slider) text += " slider=" + slider.value.ToString("0.##");
            }
            // Newlines in the text are escaped, so each object stays on one output line.
            output.WriteLine(text.Replace("\n", "\\n"));
        }
    }
}
