/*
 * Drives the game from text commands with no real engine. The constructor builds one object per
 * MonoBehaviour subclass in the game's assembly and fills their public GameObject fields with
 * named placeholders. It then binds each Update, OnGUI and OnApplicationPause as a delegate and
 * only then calls each Start. Execute turns a command into state on the static Input stub plus a
 * number of frames, which run advances one by one. After each command a status line is built from
 * GameStatus. Application.Quit sets hasQuit, which stops frames, commands and status lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game's scripts: creates one object per script with the
/// components it looks up, fills the scripts' public objects with placeholders, calls Start, then
/// runs frames of 1/60 s with Update and OnGUI, feeding each command's input to them.
/// </summary>
public class CommandReader
{
    /// <summary>
    /// Frames per simulated second. seconds converts command durations with it and status divides
    /// the frame count by it, so 90 frames read as 1.5s.
    /// </summary>
    const int framesPerSecond = 60;
    // Scripts whose own object has no sprite; Turnandmove's is the camera.
    static readonly string[] withoutSprite = { "AirwallManager", "EnemyBody", "EnemyManager", "FightUI", "GameOverTipsUI",
        "HelpMenu", "MaskManager", "Quitgame", "RPSConst", "SignalManager", "SoundManager", "StoryManager", "SystemBtns",
        "TestGUI", "TimeManager", "Turnandmove" };
    /// <summary>
    /// Includes non-public members because engine messages such as Update or Start are commonly
    /// private. Used by hook and by the Start and pause lookups.
    /// </summary>
    static readonly BindingFlags instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    readonly TextWriter output;
    readonly List<Action> updates = new List<Action>();
    readonly List<Action> guis = new List<Action>();
    readonly List<Action<bool>> pauses = new List<Action<bool>>();
    /// <summary>
    /// Every object made by create, keyed by name such as "FightUI.btnList[11]". A repeated name
    /// replaces the entry, and show walks these values.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public readonly GameObject camera;
    public bool hasQuit { get; private set; }
    /// <summary>
    /// Frames run since construction; it feeds Time.frameCount and the clock at the start of each
    /// status line.
    /// </summary>
    int frames;

    public CommandReader(TextWriter output, OperatingSystemFamily os)
    {
        this.output = output;
        // The stubs are static and outlive this instance, so they are set here. Held and released
        // keys are emptied so nothing carries over from an earlier reader in the same process.
        SystemInfo.operatingSystemFamily = os;
        Screen.SetResolution(1920, 1080, false);
        Time.deltaTime = 1f / framesPerSecond;
        Input.keysHeld.Clear();
        Input.keysReleased.Clear();
        // Quit only records the request: hasQuit ends Run, stops run after the current frame and
        // suppresses later status lines.
        Application.urlOpened = url => output.WriteLine("open " + url);
        Application.quitRequested = () => { output.WriteLine("quit"); hasQuit = true; };

        // Sorted by ordinal name so object creation, Update, OnGUI and Start all happen in the
        // same order on every run.
        var types = typeof(Turnandmove).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))).OrderBy(t => t.Name, StringComparer.Ordinal);
        // The camera exists before the loop so a mainCamera field of any script, whatever its
        // place in the order, can point at it.
        camera = create("Turnandmove", typeof(Camera), typeof(AudioSource));
        var scripts = new List<MonoBehaviour>();
        foreach (Type type in types)
        {
            GameObject owner = type == typeof(Turnandmove) ? camera
                : create(type.Name, type == typeof(SignalManager) ? typeof(AudioSource) : withoutSprite.Contains(type.Name) ? null : typeof(SpriteRenderer));
            var script = (MonoBehaviour)add(owner, type);
            scripts.Add(script);
            // Only public fields declared by the script itself; inherited and non-public fields
            // keep what the script set.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                string name = type.Name + "." + field.Name;
                Type part = type == typeof(SoundManager) ? typeof(AudioSource) : typeof(SpriteRenderer);
                // An array field keeps its length and has each slot filled with a placeholder
                // named like "Type.field[0]". A null array fails the pattern and is skipped.
                if (field.GetValue(script) is GameObject[] list)
                {
                    for (int i = 0; i < list.Length; i++) list[i] = create(name + "[" + i + "]", part);
                }
                else if (field.FieldType == typeof(GameObject))
                {
                    // A field named mainCamera gets the shared camera; any other GameObject field
                    // gets a new placeholder named Type.field.
                    field.SetValue(script, field.Name == "mainCamera" ? camera : create(name, part));
                }
            }
        }
        foreach (MonoBehaviour script in scripts)
        {
            hook(script, "Update", updates);
            hook(script, "OnGUI", guis);
            MethodInfo pause = script.GetType().GetMethod("OnApplicationPause", instance);
            if (pause != null) pauses.Add((Action<bool>)pause.CreateDelegate(typeof(Action<bool>), script));
        }
        // Start runs in a second pass after every script has its placeholders and hooks, so a
        // Start may reach any other script's objects.
        foreach (MonoBehaviour script in scripts)
        {
            script.GetType().GetMethod("Start", instance)?.Invoke(script, null);
        }
    }

    GameObject create(string name, params Type[] parts)
    {
        var gameObject = new GameObject(name);
        foreach (Type part in parts)
        {
            if (part != null) add(gameObject, part);
        }
        // Indexer assignment, so a duplicate name overwrites the entry rather than throwing.
        objects[name] = gameObject;
        return gameObject;
    }

    static Component add(GameObject gameObject, Type part)
    {
        // AddComponent is generic, so the runtime Type is bound through reflection; the result is
        // the new component.
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(part).Invoke(gameObject, null);
    }

    static void hook(MonoBehaviour script, string method, List<Action> calls)
    {
        MethodInfo found = script.GetType().GetMethod(method, instance);
        // A script without the method is skipped. A found method must be parameterless and return
        // void for CreateDelegate to succeed.
        if (found != null) calls.Add((Action)found.CreateDelegate(typeof(Action), script));
    }

    /// <summary>Runs commands, one a line, until the input ends or the game quits.</summary>
    public void Run(TextReader input)
    {
        string line;
        // hasQuit is checked before each read, so no line is consumed after the game quits.
        while (!hasQuit && (line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>Runs one command and prints the status line after it.</summary>
    public void Execute(string line)
    {
        int comment = line.IndexOf('#');
        // Text after # is dropped and the rest is split on whitespace: "wait 0.5 # settle" gives
        // the words wait and 0.5.
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank or comment-only lines, and any line after quitting, print nothing at all.
        if (words.Length == 0 || hasQuit) return;
        // numbers[i] is the word after words[i], and a word that is not a float becomes 0. For
        // "hold W 0.5", numbers is [0, 0.5], so the duration is numbers[1].
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0).ToArray();
        switch (words[0])
        {
            case "wait":
                // Expects a number: "wait 0.1" runs seconds(0.1) = 6 frames.
                run(seconds(numbers[0]));
                break;
            case "key":
                // Enum.Parse throws for a name not in KeyCode, and the exception leaves Execute. A
                // key takes two frames: one pressed and held, one released.
                press(Enum.Parse<KeyCode>(words[1]), 1);
                break;
            case "hold":
                press(Enum.Parse<KeyCode>(words[1]), seconds(numbers[1]));
                break;
            case "click":
            case "drag":
                // Press and release each take one frame. With two numbers both use the same point;
                // with four (a drag) the release uses the last pair. mousePosition stays at the
                // release point afterwards.
                Input.mousePressed = true;
                Input.mousePosition = at(numbers[0], numbers[1]);
                run(1);
                Input.mouseReleased = true;
                Input.mousePosition = at(numbers[numbers.Length - 2], numbers[numbers.Length - 1]);
                run(1);
                break;
            case "touch":
            case "swipe":
                // Touches work the same way: a Began frame at the first point, then an Ended frame
                // at the last.
                touch(TouchPhase.Began, numbers[0], numbers[1]);
                touch(TouchPhase.Ended, numbers[numbers.Length - 2], numbers[numbers.Length - 1]);
                break;
            case "pause":
            case "resume":
                // Each OnApplicationPause hook receives true for pause and false for resume. No
                // frame runs, so the status clock does not move.
                foreach (Action<bool> pause in pauses) pause(words[0] == "pause");
                break;
            case "show":
                show();
                break;
            default:
                // An unknown command prints this line and no status line.
                output.WriteLine("unknown command: " + line);
                return;
        }
        if (!hasQuit) output.WriteLine(status());
    }

    static int seconds(float s)
    {
        // Rounds to the nearest frame, ties to even: 1.8 gives 108 frames and 0.01 gives 1.
        return (int)Math.Round(s * framesPerSecond);
    }

    static Vector3 at(float x, float y)
    {
        // Commands give positions as fractions of the screen; at 1920x1080, 0.6 and 0.15 give
        // (1152, 162, 0).
        return new Vector3(x * Screen.width, y * Screen.height);
    }

    void press(KeyCode key, int heldFrames)
    {
        // The key stays down for heldFrames frames and is released in one more, so "hold W 0.5"
        // takes 31 frames.
        Input.keysPressed.Add(key);
        Input.keysHeld.Add(key);
        run(heldFrames);
        Input.keysHeld.Remove(key);
        Input.keysReleased.Add(key);
        run(1);
    }

    void touch(TouchPhase phase, float x, float y)
    {
        Vector3 position = at(x, y);
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(position.x, position.y) } };
        run(1);
    }

    /// <summary>Runs frames; what a key, button or finger did lasts for the first of them.</summary>
    void run(int count)
    {
        // hasQuit is checked each iteration, so a quit during a frame ends the loop after that
        // frame.
        for (int i = 0; i < count && !hasQuit; i++)
        {
            frames++;
            Time.frameCount = frames;
            // Ad events that a script queued in an earlier frame are raised first, before any
            // Update of this frame.
            Vungle.deliverEvents();
            foreach (Action update in updates) call(update);
            // Cleared before OnGUI so that GUI.labels holds only the latest frame's labels when
            // show prints them.
            GUI.labels.Clear();
            foreach (Action gui in guis) call(gui);
            // One-shot input lasts one frame; keysHeld and mousePosition are left as they are.
            Input.keysPressed.Clear();
            Input.keysReleased.Clear();
            Input.mousePressed = Input.mouseReleased = false;
            Input.touches = new Touch[0];
        }
    }

    /// <summary>As the engine does, a script's exception is reported and the frame goes on.</summary>
    void call(Action callback)
    {
        try
        {
            callback();
        }
        catch (Exception e)
        {
            // The report names the declaring type and method, e.g. "error in FightUI.Update: "
            // followed by the message.
            output.WriteLine("error in " + callback.Method.DeclaringType.Name + "." + callback.Method.Name + ": " + e.Message);
        }
    }

    static string number(float value)
    {
        // At most two decimals with no trailing zeros: 0.5 prints 0.5, 1 prints 1, and 1/3 prints
        // 0.33.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>Yaw in degrees, 0 facing north (+z) and 90 facing east (+x).</summary>
    public float yaw()
    {
        // The facing direction is the camera's rotated forward axis; its y part does not enter the
        // angle.
        Vector3 forward = camera.transform.rotation * Vector3.forward;
        float degrees = (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
        // Negative angles gain 360 so west reads 270 rather than -90. The small tolerance keeps a
        // heading a hair west of north near 0 instead of near 360.
        return (float)Math.Round(degrees < -0.005f ? degrees + 360 : degrees, 2);
    }

    /// <summary>What a screen would show: visible sprites, labels, the camera and the sound playing.</summary>
    void show()
    {
        foreach (GameObject gameObject in objects.Values)
        {
            SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
            // Only sprites with alpha above zero count as visible, and each colour channel goes
            // through number.
            if (sprite != null && sprite.color.a > 0)
            {
                output.WriteLine("sprite " + gameObject.name + " alpha " + number(sprite.color.a) + " colour " + number(sprite.color.r) + " " + number(sprite.color.g) + " " + number(sprite.color.b));
            }
        }
        foreach (string label in GUI.labels) output.WriteLine("label " + label);
        // The camera line uses the Vector3 stub's ToString, the yaw above and the raw culling
        // mask, whose stub default is -1.
        output.WriteLine("camera " + camera.transform.position + " yaw " + number(yaw()) + " mask " + camera.GetComponent<Camera>().cullingMask);
        foreach (GameObject gameObject in objects.Values)
        {
            AudioSource audio = gameObject.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) output.WriteLine("audio " + gameObject.name + " volume " + number(audio.volume));
        }
    }

    public string status()
    {
        // Begins with the clock from the frame count, e.g. 6 frames give "0.1s". State, position,
        // facing, HP, MP, fight, story, music and volume follow from GameStatus.
        string line = number(frames / (float)framesPerSecond) + "s " + GameStatus.currentSceneState
            + " scene " + GameStatus.currentSceneId + " row " + GameStatus.currentCoordinateRow + " col " + GameStatus.currentCoordinateCol
            + " " + GameStatus.currentFaceDirection + " HP " + GameStatus.playerHP + "/" + GameStatus.playerHPMAX
            + " MP " + GameStatus.playerMP + "/" + GameStatus.playerMPMAX + " fight " + GameStatus.currentFightStageId
            + " enemyHP " + GameStatus.enemyHP + " story " + GameStatus.currentStoryId + "/" + GameStatus.currentStoryPage
            + " bgm " + GameStatus.currentBGMId + " volume " + number(GameStatus.globalVolume);
        // Menu flags are appended only when set.
        if (GameStatus.isOnPauseMenu) line += " paused";
        if (GameStatus.isOnHelpMenu) line += " help";
        return line;
    }
}
