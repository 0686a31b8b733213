// The host's part, which Unity and the scene do at home: it builds the objects that the scripts
// look up by name, runs the frames and turns the commands of standard input into mouse, keys and
// menu buttons; `show` prints what is on the plane.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Build makes this many button images and this many sprites in each of the two sprite lists,
    /// so the three lists always match in length.
    /// </summary>
    public const int MenuButtons = 25;
    /// <summary>
    /// Kept after Build so that the mode command and Show both reach the UpdateScript that Build
    /// made.
    /// </summary>
    public static UpdateScript updater;
    /// <summary>
    /// These controls are caught in Build so that Execute can set or press them and Show can read
    /// the label; each new Build replaces them.
    /// </summary>
    private static TMP_InputField inputField;
    private static Button apply, cancel, sampleButton;
    private static TMP_Dropdown dropdownWithout, dropdownWith;
    private static TextMeshProUGUI label;

    /// <summary>
    /// The scene is built once, then each line of standard input runs as one command until input
    /// ends, and Show writes to standard output.
    /// </summary>
    public static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line, Console.Out);
    }

    /// <summary>
    /// The new object starts as a scene root, and setting its parent moves it from the roots into
    /// that parent's children.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    // Sets a serialized field, as the scene does.
    private static void Set(object target, string field, object value)
    {
        // GetField gives null for a name the type does not declare, and the call then throws
        // NullReferenceException, so each name must match a field exactly.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The item maker gets the indexes 0 to count - 1 in order, so Many(3, f) gives [f(0), f(1),
    /// f(2)].
    /// </summary>
    private static List<T> Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToList();

    public static void Build()
    {
        // Numbers that the scripts format or parse then use a dot as the decimal separator,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Starting from no roots and released input lets Build run again and replace the earlier
        // scene.
        EngineLoop.Clear();
        var camera = Make("Main Camera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        // With size 21 the screen spans 42 units in height and 42 * 1920 / 1080 ≈ 74.667 in width,
        // so mouse (0, 0) maps to (-37.333, -21) and (960, 540) to the camera's own x and y.
        camera.AddComponent<Camera>().orthographicSize = 21;
        var mover = camera.AddComponent<CameraMover>();
        var menu = camera.AddComponent<MenuColliderUpdater>();
        // These serialized fields are filled by reflection, because they are only set in the scene
        // and the scripts never assign them.
        Set(menu, "menuCollider", camera.AddComponent<BoxCollider>());
        Set(menu, "cameraMover", mover);

        updater = Make("MyUpdater").AddComponent<UpdateScript>();
        updater.buttons = Many(MenuButtons, i => Make("Button " + i).AddComponent<Image>());
        updater.but_sprite = Many(MenuButtons, i => new Sprite());
        updater.but_sprite_act = Many(MenuButtons, i => new Sprite());
        // The parallel lists each get a single entry, the "Show hidden" button with its two
        // sprites.
        updater.parallel_buttons = Many(1, i => Make("Show hidden").AddComponent<Image>());
        updater.parallel_but_sprite = Many(1, i => new Sprite());
        updater.parallel_but_sprite_act = Many(1, i => new Sprite());

        var objects = Make("Objects");
        var point = Make("Point", objects);
        // While the camera stays at the origin the view spans y from -21 to 21, so templates at y
        // = -100 lie outside it and a click on the screen cannot pick them.
        point.transform.localPosition = new Vector3(0, -100, 0);
        point.AddComponent<SpriteRenderer>();
        // At scale 1 this box catches a click within 0.4 units of the point's centre in x and in
        // y.
        point.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.2f);
        point.AddComponent<Data>();
        point.AddComponent<SelectScript>();
        Set(point.AddComponent<PointSizeChange>(), "cameraMover", mover);
        // The point's "Select" child starts with its renderer turned off.
        Make("Select", point).AddComponent<SpriteRenderer>().enabled = false;
        var line = Make("LineRenderer", objects);
        line.transform.localPosition = new Vector3(0, -100, 0);
        line.AddComponent<LineRenderer>();
        line.AddComponent<MeshCollider>();
        line.AddComponent<Data>();
        line.AddComponent<SelectScript>();
        Set(line.AddComponent<LineRendererSizeChanger>(), "cameraMover", mover);
        var text = Make("Text", objects);
        text.transform.localPosition = new Vector3(0, -100, 0);
        text.AddComponent<TextMeshPro>();
        text.AddComponent<BoxCollider>();
        // Only the Text template sets canMove, to CanMove.not; the point and line templates keep
        // Data's default.
        text.AddComponent<Data>().canMove = CanMove.not;
        text.AddComponent<SelectScript>();
        Set(text.AddComponent<TextSizeChange>(), "cameraMover", mover);

        // Show reads the children of these three objects by the paths "Containers/Point",
        // "Containers/LineRenderer" and "Containers/Text", so the names must stay as they are.
        var containers = Make("Containers");
        Make("Point", containers);
        Make("LineRenderer", containers);
        Make("Text", containers);

        // The "type", "apply" and "cancel" commands act on the three controls made here.
        var changers = Make("TextChangers", Make("Canvas"));
        inputField = Make("InputField", changers).AddComponent<TMP_InputField>();
        apply = Make("Apply", changers).AddComponent<Button>();
        cancel = Make("Cancel", changers).AddComponent<Button>();

        foreach (var setter in new[] { typeof(BaseLineDownPointsSetter), typeof(BaseLineUpPointsSetter) })
        {
            var baseLine = Make(setter.Name);
            baseLine.AddComponent<LineRenderer>();
            baseLine.AddComponent<MeshCollider>();
            // The type is known only at run time, so the generic AddComponent is closed over it by
            // reflection, which works because GameObject declares a single method of that name.
            var component = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(setter).Invoke(baseLine, null);
            Set(component, "cameraMover", mover);
        }

        var sample = Make("DropdownSample");
        var dropdownSample = sample.AddComponent<DropdownSample>();
        label = Make("Label", sample).AddComponent<TextMeshProUGUI>();
        dropdownWithout = Make("Dropdown", sample).AddComponent<TMP_Dropdown>();
        dropdownWith = Make("Dropdown with placeholder", sample).AddComponent<TMP_Dropdown>();
        Set(dropdownSample, "text", label);
        Set(dropdownSample, "dropdownWithoutPlaceholder", dropdownWithout);
        Set(dropdownSample, "dropdownWithPlaceholder", dropdownWith);
        sampleButton = Make("Button", sample).AddComponent<Button>();
        // The "dropdowns" command presses this button, which calls the sample's OnButtonClick.
        sampleButton.onClick.AddListener(dropdownSample.OnButtonClick);

        // A first frame runs Awake and Start on every active behaviour before any command comes
        // in.
        EngineLoop.Frame();
    }

    /// <summary>
    /// Text that is not a number throws FormatException.
    /// </summary>
    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    private static void Mouse(string x, string y) => Input.mousePosition = new Vector3(Number(x), Number(y), 0);

    /// <summary>
    /// Words are split on spaces with empty ones dropped, so a blank line does nothing, and a
    /// command with too few words throws IndexOutOfRangeException when p[i] is read.
    /// </summary>
    public static void Execute(string command, TextWriter output)
    {
        string[] p = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return;
        switch (p[0])
        {
            case "mode":
                updater.ChangeMode(int.Parse(p[1]));
                break;
            // SetMouseButton marks the button as down only when it was not already held, and each
            // frame clears that flag, so the first frame sees the press and the second sees the
            // release.
            case "click":
                Mouse(p[1], p[2]);
                Input.SetMouseButton(true);
                EngineLoop.Frame();
                Input.SetMouseButton(false);
                EngineLoop.Frame();
                break;
            case "drag":
                Mouse(p[1], p[2]);
                Input.SetMouseButton(true);
                EngineLoop.Frame();
                // The pointer moves by quarters: "drag 0 0 100 40" gives (25, 10), (50, 20), (75,
                // 30) and (100, 40), one frame each, before the release frame at the end point.
                for (int i = 1; i <= 4; i++)
                {
                    Input.mousePosition = new Vector3(Number(p[1]) + (Number(p[3]) - Number(p[1])) * i / 4, Number(p[2]) + (Number(p[4]) - Number(p[2])) * i / 4, 0);
                    EngineLoop.Frame();
                }
                Input.SetMouseButton(false);
                EngineLoop.Frame();
                break;
            case "move":
                Mouse(p[1], p[2]);
                EngineLoop.Frame();
                break;
            // Up and Down stand for the arrow keys; any other name must match a KeyCode name
            // exactly, or Enum.Parse throws ArgumentException.
            case "key":
                var key = p[1] == "Up" ? KeyCode.UpArrow : p[1] == "Down" ? KeyCode.DownArrow : Enum.Parse<KeyCode>(p[1]);
                Input.SetKey(key, true);
                // "key W 3" holds W through three frames and releases it with no frame after.
                for (int i = 0; i < int.Parse(p[2]); i++) EngineLoop.Frame();
                Input.SetKey(key, false);
                break;
            case "type":
                // Everything after "type " is kept, inner spaces too: "type hello world" gives
                // "hello world", and a bare "type" empties the field.
                inputField.text = command.Trim().Length > 4 ? command.Trim().Substring(5) : "";
                break;
            case "apply":
                apply.onClick.Invoke();
                // The frame lets scripts react to the press in their Update.
                EngineLoop.Frame();
                break;
            case "cancel":
                cancel.onClick.Invoke();
                EngineLoop.Frame();
                break;
            // No frame follows, so only what OnButtonClick does at once shows in the label.
            case "dropdowns":
                dropdownWithout.value = int.Parse(p[1]);
                dropdownWith.value = int.Parse(p[2]);
                sampleButton.onClick.Invoke();
                break;
            case "show":
                Show(output);
                break;
            default:
                // The command is reported on standard error and the loop goes on to the next line.
                Console.Error.WriteLine("unknown command: " + command);
                break;
        }
    }

    /// <summary>
    /// z is dropped; only the Vector's x and y are printed.
    /// </summary>
    private static string Format(Vector3 v) => Format(new Vector(v));

    /// <summary>
    /// Three decimals with a dot, so x 35 and y 11.18 print as (35.000, 11.180).
    /// </summary>
    private static string Format(Vector v) => string.Format(CultureInfo.InvariantCulture, "({0:0.000}, {1:0.000})", v.x, v.y);

    public static void Show(TextWriter output)
    {
        // In the stub this is the first enabled camera met among the active objects, parents
        // before children.
        var camera = Camera.main;
        output.WriteLine("camera {0} size {1:0.000}", Format(camera.transform.position), camera.orthographicSize);
        // The mode is printed as the class name of the current mode object.
        output.WriteLine("mode {0}", updater.mode.GetType().Name);
        foreach (var container in new[] { "Point", "LineRenderer", "Text" })
        {
            // Find returns only active objects, so a hidden container gives null and .transform
            // throws.
            var parent = GameObject.Find("Containers/" + container).transform;
            for (int i = 0; i < parent.childCount; i++)
            {
                var g = parent.GetChild(i).gameObject;
                // Each child is taken to carry a Data component; one without it gives null and a
                // NullReferenceException.
                var data = g.GetComponent<Data>();
                // Hidden means the child's own activeSelf is false, and "at" is its position
                // relative to the container.
                string s = string.Format("{0} {1} {2} at {3} points {4}", data.type, data.canMove, g.activeSelf ? "shown" : "hidden",
                    Format(g.transform.localPosition), string.Join(" ", data.standardPoints.Select(Format)));
                var text = g.GetComponent<TextMeshPro>();
                if (text != null) s += " text " + text.text;
                var line = g.GetComponent<LineRenderer>();
                if (line != null) s += " line " + line.positionCount + (line.positionCount > 0 ? " from " + Format(line.GetPosition(0)) + " to " + Format(line.GetPosition(line.positionCount - 1)) : "");
                output.WriteLine(s);
            }
        }
        // Line breaks are written as \n, so the label stays on a single output line.
        output.WriteLine("label {0}", label.text.Replace("\n", "\\n"));
    }
}
