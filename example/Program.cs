/*
 * Runs the game from typed commands. Main listens for Application.quitting and calls Launch, which
 * seeds Random, installs GameScene.Build as the scene builder, asks for the Game scene and runs a
 * first frame. After that, each line of standard input goes to Commands.Run. Run acts on one
 * command and then advances one 1/60 s frame through EngineLoop; wait advances several frames, and
 * axis and show advance none. Input's axes and mouse position stay set between commands, so a
 * later command sees what an earlier one set.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The host's part: loads the scene, runs frames and passes the typed commands of standard input,
/// one a line, to the game, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var quit = false;
        // The flag is checked before each read, so a command that quits the game finishes its
        // frame and then the loop ends.
        Application.quitting += () => quit = true;
        Commands.Launch();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}

public static class Commands
{
    const float FrameTime = 1f / 60;
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Launch()
    {
        // A fixed seed, so that the same commands play the same run.
        Random.InitState(17);
        // The builder is set before LoadScene. EngineLoop.Frame loads a pending scene before
        // anything else, so the frame that follows builds the scene and then sends Awake, OnEnable
        // and Start.
        SceneManager.builder = GameScene.Build;
        SceneManager.LoadScene("Game");
        EngineLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Returns the first match by name in creation order, inactive objects included. Prefabs taken
    /// out by MakePrefab are not found, and no match gives null.
    /// </summary>
    public static GameObject Find(string name) => EngineLoop.scene.FirstOrDefault(g => g.name == name);

    /// <summary>Runs one command. An input event is this frame's: the frame runs after it.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines that start with # are skipped without an echo or a frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + line);
        var target = words.Length > 1 ? Find(words[1]) : null;
        switch (words[0])
        {
            case "click":
                Click(target, words[2], words.Skip(3).ToArray());
                break;
            case "wait":
                // Seconds become whole frames by rounding: wait 0.5 runs 30 frames, wait 0.01
                // gives 0.6 and runs 1, and wait 0.005 gives 0.3 and runs none.
                for (var frames = Math.Round(float.Parse(words[1], Invariant) / FrameTime); frames > 0; frames--)
                {
                    EngineLoop.Frame(FrameTime);
                }
                return;
            case "axis":
                // Axes only change state, so no frame runs, and the values hold until the next
                // axis command.
                Input.axes["Horizontal"] = float.Parse(words[1], Invariant);
                Input.axes["Vertical"] = float.Parse(words[2], Invariant);
                return;
            case "press":
                // The button counts as down for the one frame that follows, and the end of Run
                // clears it.
                Input.mouseButtonDown = true;
                Point<IPointerDownHandler>(target, words, (handler, data) => handler.OnPointerDown(data));
                break;
            case "drag":
                Point<IDragHandler>(target, words, (handler, data) => handler.OnDrag(data));
                break;
            case "release":
                Point<IPointerUpHandler>(target, words, (handler, data) => handler.OnPointerUp(data));
                break;
            case "tap":
                Point<IPointerClickHandler>(target, words, (handler, data) => handler.OnPointerClick(data));
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        EngineLoop.Frame(FrameTime);
        Input.mouseButtonDown = false;
    }

    /// <summary>A UI event: the named public method of the object's scripts, as a button calls it.</summary>
    static void Click(GameObject target, string methodName, string[] arguments)
    {
        // Only the first script with a public method of that name is called. Each argument is
        // converted to its parameter's type with invariant culture, so 0.5 reaches a float
        // parameter as 0.5.
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            var method = script.GetType().GetMethod(methodName);
            if (method == null) continue;
            var values = method.GetParameters()
                .Select((parameter, i) => Convert.ChangeType(arguments[i], parameter.ParameterType, Invariant))
                .ToArray();
            try
            {
                // An exception thrown inside the method is logged, and Run still advances its
                // frame.
                method.Invoke(method.IsStatic ? null : script, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return;
        }
        Console.WriteLine("no method " + methodName + " on " + target.name);
    }

    static void Point<T>(GameObject target, string[] words, Action<T, PointerEventData> deliver)
    {
        // x and y are optional; without them the last mouse position is reused.
        if (words.Length > 3)
        {
            Input.mousePosition = new Vector3(float.Parse(words[2], Invariant), float.Parse(words[3], Invariant), 0);
        }
        var data = new PointerEventData { position = Input.mousePosition, pressEventCamera = Camera.main };
        // Only the target's own components receive the event, not its parents or children.
        foreach (var handler in target.GetComponents<T>())
        {
            deliver(handler, data);
        }
    }

    /// <summary>What a player would see: each active object, then the saved prefs.</summary>
    public static void Show()
    {
        // Each line gives the name, the position to two decimals and the z angle in whole degrees,
        // such as Player (0, 1.5) 90°. Text, sprite with fill, playing and colour follow where
        // that component exists and is enabled.
        foreach (var shown in EngineLoop.scene.Where(g => g.activeInHierarchy))
        {
            var position = shown.transform.position;
            var line = string.Format(Invariant, "{0} ({1:0.##}, {2:0.##}) {3:0}°", shown.name, position.x, position.y, shown.transform.eulerAngles.z);
            var text = shown.GetComponent<Text>();
            if (text != null && text.enabled) line += " text \"" + text.text + "\"";
            var image = shown.GetComponent<Image>();
            if (image != null && image.enabled) line += " sprite " + image.sprite?.name + string.Format(Invariant, " fill {0:0.##}", image.fillAmount);
            if (shown.GetComponent<AudioSource>()?.isPlaying == true) line += " playing";
            var renderer = shown.GetComponent<Renderer>();
            if (renderer != null && renderer.enabled) line += " colour " + renderer.material.color.ToString();
            Console.WriteLine(line);
        }
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(pref => pref.Key + "=" + pref.Value)));
    }
}
