// Unity's part, the player loop: the program's start. Builds the scene named as its one argument
// (TitleScene by default), runs frames at 1/60 s and turns commands read from standard input into
// taps and swipes: tap [NAME], swipe left|right|up|down, drag NAME DX DY, wait SECONDS, show, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float frame = 1 / 60f;
    static readonly Vector3 centre = new Vector3(540, 960);

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "TitleScene");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
        PlayerPrefs.Save();
    }

    public static void Start(string scene)
    {
        // The builder must be in place before the first frame, because LoadScene only records the
        // name and the scene is built at the end of Engine.Frame(0). The 1.5 s that follows runs
        // the new objects' Start and lets the opening fade settle.
        Engine.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Frame(0);
        Wait(1.5f);
    }

    /// <summary>Runs one command, then lets the frames run until fades and moves settle.</summary>
    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line gives no words at all, so
        // FirstOrDefault is null and nothing runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: return;
            // The rest of the line is joined back with single spaces, so a name such as Main
            // Camera can be tapped; a bare tap presses mid-screen.
            case "tap": Tap(words.Length > 1 ? string.Join(" ", words.Skip(1)) : null); break;
            // swipe, drag and wait read their arguments by position, so each needs them on the
            // line; drag and wait parse them as floats.
            case "swipe": Swipe(words[1]); break;
            case "drag": Drag(words[1], float.Parse(words[2]), float.Parse(words[3])); break;
            // wait and show return at once instead of adding the 1.5 s settle below.
            case "wait": Wait(float.Parse(words[1])); return;
            case "show": Show(); return;
            default: Console.WriteLine("unknown command: " + line); return;
        }
        Wait(1.5f);
    }

    public static void Wait(float seconds)
    {
        // Rounds to the nearest whole frame count: 0.5 s gives 30 frames, while 0.005 s gives 0,
        // so nothing runs.
        for (int i = 0; i < Math.Round(seconds / frame); i++) Engine.Frame(frame);
    }

    /// <summary>
    /// Searches only active objects of the loaded scene and those kept across loads, taking the
    /// first match in creation order; inactive objects and prefabs are not found.
    /// </summary>
    public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);

    /// <summary>Presses and releases the pointer on the named object (or mid-screen): its EventTriggers, then its Button's onClick.</summary>
    public static void Tap(string name)
    {
        GameObject g = name == null ? null : Find(name);
        if (name != null && g == null)
        {
            Console.WriteLine("nothing named " + name + " on screen");
            return;
        }
        var data = new PointerEventData();
        EventTrigger[] triggers = g?.GetComponents<EventTrigger>() ?? new EventTrigger[0];
        // Press sets the pointer held and down, so the frame below lets scripts' Update see
        // GetButtonDown. Each frame's end clears both flags, so Release before the next frame lets
        // that frame see GetButtonUp.
        Input.Press(g == null ? centre : centre + g.transform.position);
        foreach (EventTrigger trigger in triggers) trigger.OnPointerDown(data);
        Engine.Frame(frame);
        Input.Release();
        foreach (EventTrigger trigger in triggers) trigger.OnPointerUp(data);
        Button button = g?.GetComponent<Button>();
        // Checked after the press frames, so a button that scripts turned off or hid during them
        // is not clicked.
        if (button != null && button.interactable && g.activeInHierarchy) button.onClick.Invoke();
        Engine.Frame(frame);
    }

    /// <summary>Press, drag 50 px, release.</summary>
    public static void Swipe(string direction)
    {
        // Offsets of 50 px, with up as positive y.
        var moves = new Dictionary<string, Vector3> { ["left"] = new Vector3(-50, 0), ["right"] = new Vector3(50, 0), ["up"] = new Vector3(0, 50), ["down"] = new Vector3(0, -50) };
        Input.Press(centre);
        // Press, move and release each get a frame of their own, so Update sees them in turn.
        Engine.Frame(frame);
        Input.Move(centre + moves[direction]);
        Engine.Frame(frame);
        Input.Release();
        Engine.Frame(frame);
    }

    /// <summary>Begin, drag and end drag events, each to the nearest handler from the object up.</summary>
    public static void Drag(string name, float dx, float dy)
    {
        GameObject g = Find(name);
        // Only delta is set; the handlers get no position.
        var data = new PointerEventData { delta = new Vector2(dx, dy) };
        Send<IInitializePotentialDragHandler>(g, h => h.OnInitializePotentialDrag(data));
        Send<IBeginDragHandler>(g, h => h.OnBeginDrag(data));
        Send<IDragHandler>(g, h => h.OnDrag(data));
        Send<IEndDragHandler>(g, h => h.OnEndDrag(data));
    }

    /// <summary>
    /// Walks from the object up through its parents and calls every T on the first one that has
    /// any, then stops. So if a child and its parent both handle drags, only the child's handlers
    /// run.
    /// </summary>
    static void Send<T>(GameObject g, Action<T> call)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            T[] handlers = t.GetComponents<T>();
            foreach (T handler in handlers) call(handler);
            if (handlers.Length > 0) return;
        }
    }

    public static void Show()
    {
        // Lists active scene objects in the order they were created, one line each.
        Console.WriteLine("scene " + Engine.sceneName);
        foreach (GameObject g in Engine.Scene())
        {
            var parts = new List<string> { g.name };
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled) parts.Add("text \"" + text.text + "\"");
            Image image = g.GetComponent<Image>();
            // Alpha prints with at most two decimals, so 0.5 shows as 0.5 and 1 as 1.
            if (image != null) parts.Add($"sprite {image.sprite?.name} alpha {image.color.a:0.##}");
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            // A negative alpha left by a fade prints as 0.
            if (sprite != null) parts.Add($"sprite {sprite.sprite?.name} alpha {Math.Max(0, sprite.color.a):0.##}");
            Button button = g.GetComponent<Button>();
            if (button != null) parts.Add(button.interactable ? "button on" : "button off");
            // The world position, cut to x and y.
            parts.Add("at " + (Vector2)g.transform.position);
            Console.WriteLine(string.Join("  ", parts));
        }
    }
}
