// The player: stands in for the engine's player program. It registers the scenes and prefabs of
// the Unity project, loads the first scene, runs frames on game time and turns typed commands
// (one a line, from standard input) into the engine's input. End of input acts as quit.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// After every command except wait, dialog, show and quit, the game runs for one second of frames.
/// </summary>
public static class Program
{
    private const int FramesPerSecond = 60;

    public static int Main(string[] args)
    {
        // UTF8Encoding(false) writes no byte-order mark, so the output starts directly with the
        // first line.
        Console.OutputEncoding = new UTF8Encoding(false);
        // Only a first argument of exactly "LevelEditor" selects the editor; any other argument
        // starts at LogoSplash.
        var editor = args.Length > 0 && args[0] == "LevelEditor";
        Application.isEditor = editor;
        // Prefabs must be registered before LoadNow, because building a scene reads the Prefabs
        // fields.
        Prefabs.Register();
        Scenes.Register();
        SceneManager.LoadNow(editor ? "LevelEditor" : "LogoSplash");
        Run(1);

        string line;
        // The loop ends on end of input, a quit request or the quit command, and Engine.Quit runs
        // after all three.
        while ((line = Console.ReadLine()) != null && !Application.QuitRequested)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                // Bad input prints "? " and the session goes on. Any other exception, including an
                // index error from a missing argument, is logged and the session also continues.
                if (!Execute(line)) break;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("? " + e.Message);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        Engine.Quit();
        return 0;
    }

    /// <summary>Runs one command; false ends the session.</summary>
    public static bool Execute(string line)
    {
        // Null separators split on any whitespace, and runs of spaces give no empty entries.
        var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // The rest keeps its inner spaces, so click, show and dialog accept names that contain
        // spaces.
        var rest = line.Substring(parts[0].Length).Trim();
        switch (parts[0])
        {
            case "swipe":
                Swipe(parts[1]);
                break;
            case "tap":
                Press(new Vector3(Screen.width / 2f, Screen.height / 2f), null);
                break;
            case "click":
                Click(Find(rest));
                break;
            case "set":
                // The object name is a single word and the value is everything after it, for
                // example "set StepsInput 35" gives "35".
                SetValue(Find(parts[1]), rest.Substring(parts[1].Length).Trim());
                break;
            case "at":
                // at X Y [shift|alt] takes world coordinates and clicks with the left button.
                At(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture),
                    parts.Length > 3 ? parts[3] : null);
                break;
            case "scroll":
                Input.SetAxis("Mouse ScrollWheel", float.Parse(parts[1], CultureInfo.InvariantCulture));
                break;
            case "drag":
                // drag x1 y1 x2 y2 takes world points and holds mouse button 1. Fewer than four
                // numbers fails on the index.
                var ends = parts.Skip(1).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                Drag(1, Camera.main.WorldToScreenPoint(new Vector3(ends[0], ends[1])),
                    Camera.main.WorldToScreenPoint(new Vector3(ends[2], ends[3])));
                break;
            case "key":
                Key((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
                break;
            case "wait":
                // Seconds become frames at 60 a second, so 0.5 gives 30 frames and 0.01 rounds up
                // to 1. This returns early, so no extra second is added.
                Run(Mathf.RoundToInt(float.Parse(parts[1], CultureInfo.InvariantCulture) * FramesPerSecond));
                return true;
            case "dialog":
                Dialogs.Answer(rest);
                return true;
            case "show":
                // With no argument, show prints the whole scene.
                Console.Write(Show(parts.Length > 1 ? Find(rest).transform : null));
                return true;
            case "quit":
                return false;
            default:
                throw new ArgumentException("unknown command: " + parts[0]);
        }
        // The next command is read only after 60 frames, so the effects of this one have time to
        // run.
        Run(FramesPerSecond);
        return true;
    }

    public static void Run(int frames)
    {
        // Stops early once a quit is requested.
        for (var i = 0; i < frames && !Application.QuitRequested; i++) Engine.Step();
    }

    /// <summary>The first active object named NAME, or with NAME:N the Nth of them.</summary>
    public static GameObject Find(string name)
    {
        int index;
        // Only a number after the last colon counts as an index, so "Room Sprite:2" is the second
        // Room Sprite. A colon at the start is kept as part of the name.
        var colon = name.LastIndexOf(':');
        if (colon > 0 && int.TryParse(name.Substring(colon + 1), out index)) name = name.Substring(0, colon);
        else index = 1;
        // The search is depth-first in root order and covers only active objects. An index of 0 or
        // less skips nothing and returns the first match.
        var found = Engine.RootObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponentsInChildren<Transform>()).Where(t => t.name == name).Skip(index - 1).FirstOrDefault();
        if (found == null) throw new ArgumentException("no active object named " + name);
        return found.gameObject;
    }

    public static void Swipe(string direction)
    {
        // A swipe is a 300-pixel left-button drag from the screen centre.
        var center = new Vector3(Screen.width / 2f, Screen.height / 2f);
        Vector3 step;
        switch (direction)
        {
            case "left": step = Vector3.left; break;
            case "right": step = Vector3.right; break;
            case "up": step = Vector3.up; break;
            case "down": step = Vector3.down; break;
            default: throw new ArgumentException("swipe left|right|up|down");
        }
        Drag(0, center, center + step * 300f);
    }

    /// <summary>Presses the mouse button, moves in four frames from one screen position to the other, releases.</summary>
    private static void Drag(int button, Vector3 from, Vector3 to)
    {
        // Takes six frames in all: press, four moves, release. From (0, 0) to (300, 0) the pointer
        // stops at 75, 150, 225 and 300.
        Input.mousePosition = from;
        Input.SetMouseButton(button, true);
        Engine.Step();
        for (var i = 1; i <= 4; i++)
        {
            Input.mousePosition = from + (to - from) * (i / 4f);
            Engine.Step();
        }
        Input.SetMouseButton(button, false);
        Engine.Step();
    }

    /// <summary>A press and release at the screen position; the release runs the click.</summary>
    private static void Press(Vector3 position, Action onRelease, GameObject overUi = null)
    {
        // The pointer counts as over overUi only during the press, and is reset afterwards so
        // later board input is not taken as interface input.
        EventSystem.PointerOver = overUi;
        Input.mousePosition = position;
        Input.SetMouseButton(0, true);
        Engine.Step();
        Input.SetMouseButton(0, false);
        // The handler runs after the button is released and before the frame that sees the
        // release.
        if (onRelease != null) onRelease();
        Engine.Step();
        EventSystem.PointerOver = null;
    }

    private static void Click(GameObject target)
    {
        var button = target.GetComponent<Button>();
        var toggle = target.GetComponent<Toggle>();
        var listener = target.GetComponentInChildren<SpriteMouseListener>();
        // The interface has no layout here: its clicks land off the board.
        var offBoard = new Vector3(-1f, -1f);
        if (button != null)
        {
            // A disabled button throws, so the script reports it instead of clicking nothing.
            if (!button.interactable) throw new ArgumentException(target.name + " is not interactable");
            Press(offBoard, button.onClick.Invoke, target);
        }
        else if (toggle != null)
            Press(offBoard, () => toggle.isOn = !toggle.isOn, target);
        else if (listener != null)
            Press(Camera.main.WorldToScreenPoint(listener.transform.position), listener.OnMouseUpAsButton);
        else
            throw new ArgumentException(target.name + " has nothing to click");
    }

    private static void SetValue(GameObject target, string value)
    {
        var input = target.GetComponent<InputField>();
        var slider = target.GetComponent<Slider>();
        var dropdown = target.GetComponent<Dropdown>();
        if (input != null)
        {
            input.text = value;
            // onEndEdit is invoked with the value, so listeners such as SetNumberOfSteps receive
            // it as if editing had ended.
            input.onEndEdit.Invoke(value);
        }
        else if (slider != null)
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (dropdown != null)
            dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
        else
            throw new ArgumentException(target.name + " takes no value");
    }

    private static void At(float x, float y, string modifier)
    {
        // Any modifier other than shift or alt is ignored. The key is held only for the duration
        // of the press.
        var key = modifier == "shift" ? KeyCode.LeftShift : modifier == "alt" ? KeyCode.LeftAlt : KeyCode.None;
        if (key != KeyCode.None) Input.SetKey(key, true);
        Press(Camera.main.WorldToScreenPoint(new Vector3(x, y)), null);
        if (key != KeyCode.None) Input.SetKey(key, false);
    }

    private static void Key(KeyCode key)
    {
        // The key is held for one frame. Its release is seen by the frames Execute runs next.
        Input.SetKey(key, true);
        Engine.Step();
        Input.SetKey(key, false);
    }

    /// <summary>The tree of active objects, as a screen would show it.</summary>
    public static string Show(Transform subtree)
    {
        // Whole-scene output starts with the scene name. Roots and children are listed only when
        // active themselves.
        var text = new StringBuilder();
        if (subtree == null)
        {
            text.AppendLine("Scene: " + SceneManager.GetActiveScene().name);
            foreach (var root in Engine.RootObjects().Where(g => g.activeSelf)) Describe(root.transform, 0, text);
        }
        else
            Describe(subtree, 0, text);
        return text.ToString();
    }

    /// <summary>
    /// One line per object, indented two spaces per level, with only non-default states added:
    /// disabled, non-white colours, the last animation trigger, playing audio.
    /// </summary>
    private static void Describe(Transform transform, int depth, StringBuilder text)
    {
        var go = transform.gameObject;
        text.Append(new string(' ', depth * 2)).Append(go.name);
        var label = go.GetComponent<Text>();
        if (label != null && label.enabled) text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        var textMesh = go.GetComponent<TextMesh>();
        if (textMesh != null) text.Append(" \"").Append(textMesh.text.Replace("\n", "\\n")).Append('"');
        var button = go.GetComponent<Button>();
        if (button != null && !button.interactable) text.Append(" [disabled]");
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) text.Append(toggle.isOn ? " [on]" : " [off]");
        var slider = go.GetComponent<Slider>();
        if (slider != null) text.Append(" value=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        var input = go.GetComponent<InputField>();
        if (input != null) text.Append(" text=\"").Append(input.text).Append('"');
        var dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null && dropdown.options.Count > 0) text.Append(" value=").Append(dropdown.options[dropdown.value].text);
        var image = go.GetComponent<Image>();
        if (image != null && image.enabled)
        {
            if (image.sprite != null) text.Append(" sprite=").Append(image.sprite.name);
            if (image.color != Color.white) text.Append(" color=").Append(ColorText(image.color));
        }
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled)
        {
            if (sprite.sprite != null) text.Append(" sprite=").Append(sprite.sprite.name);
            if (sprite.color != Color.white) text.Append(" color=").Append(ColorText(sprite.color));
        }
        var animator = go.GetComponent<Animator>();
        if (animator != null && animator.LastTrigger != null) text.Append(" animation=").Append(animator.LastTrigger);
        if (animator != null) foreach (var flag in animator.TrueBools()) text.Append(" [").Append(flag).Append(']');
        var audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying && audio.clip != null)
            text.Append(" playing=").Append(audio.clip.name).Append(" volume=").Append(audio.volume.ToString("0.##", CultureInfo.InvariantCulture));
        // Interface objects show no position. Numbers print with at most two decimals, so 2.50
        // prints as 2.5 and 3 prints as 3.
        if (!(transform is RectTransform))
        {
            var p = transform.position;
            text.Append(" at (").Append(p.x.ToString("0.##", CultureInfo.InvariantCulture)).Append(", ")
                .Append(p.y.ToString("0.##", CultureInfo.InvariantCulture)).Append(')');
            // eulerAngles lies from 0 to 360, so a quarter turn clockwise shows as 270, and 359.6
            // rounds to 360 and is omitted.
            var angle = Mathf.RoundToInt(transform.eulerAngles.z);
            if (angle % 360 != 0) text.Append(" turned ").Append(angle);
        }
        var camera = go.GetComponent<Camera>();
        if (camera != null) text.Append(" size=").Append(camera.orthographicSize.ToString("0.##", CultureInfo.InvariantCulture));
        text.AppendLine();
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) Describe(child, depth + 1, text);
    }

    private static string ColorText(Color c)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
    }
}
