// The start: does the Unity player's part and no more. Scene 0 is a GameObject carrying LogoCtrl;
// when the game loads scene 1, a GameObject carrying App, the game's own entry point. It runs
// frames and reads typed commands: show, click PATH, drag FROM TO, wait SECONDS, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>Game time run after a click or a drag, so that its effects settle.</summary>
    public const float Settle = 0.5f;

    /// <summary>Starts the game at scene 0 and runs the given seconds of frames.</summary>
    public static void Start(float seconds = 3f)
    {
        Application.quitRequested = false;
        SceneManager.SceneLoader = LoadScene;
        LoadScene(0);
        Wait(seconds);
    }

    static void LoadScene(int index)
    {
        if (index == 0) new GameObject("Logo").AddComponent<LogoCtrl>();
        else if (index == 1) new GameObject("App").AddComponent<App>();
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds && !Application.quitRequested; t += Host.FrameTime) Host.Step();
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    static IEnumerable<GameObject> Live()
    {
        return Host.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
    }

    /// <summary>The active object whose path is PATH or ends with "/PATH" (PATH#N: the N-th of them); null when none.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('#');
        return Live().Where(g => { string p = PathOf(g.transform); return p == parts[0] || p.EndsWith("/" + parts[0]); })
            .ElementAtOrDefault(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0);
    }

    /// <summary>The active UI: each text, and each button with whether a tap reaches it.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Live())
        {
            Text text = go.GetComponent<Text>();
            Selectable button = go.GetComponent<Selectable>();
            if (text == null && button == null) continue;
            sb.Append(PathOf(go.transform));
            if (button != null) sb.Append(button.IsInteractable() ? " [button]" : " [button, off]");
            if (text != null && text.enabled) sb.Append(": ").Append(text.text.Replace("\n", " / "));
            sb.AppendLine();
        }
        return sb.ToString();
    }

    /// <summary>Taps the button or toggle at PATH; false when there is no live one.</summary>
    public static bool Click(string path)
    {
        GameObject go = Find(path);
        Selectable target = go == null ? null : go.GetComponent<Selectable>();
        if (target == null || !target.IsInteractable()) return false;
        if (target is Button button) button.Press(); else ((Toggle)target).Press();
        Wait(Settle);
        return true;
    }

    /// <summary>Touches down at one object, moves over a few frames and lifts at the other.</summary>
    public static bool Drag(string from, string to)
    {
        GameObject a = Find(from), b = Find(to);
        if (a == null || b == null) return false;
        Vector2 start = a.transform.position, end = b.transform.position;
        PointerEventData data = new PointerEventData { pressPosition = start, position = start, pointerPress = a };
        const int steps = 6;
        for (int i = 0; i <= steps + 1; i++)
        {
            Vector2 p = start + (end - start) * ((float)Math.Min(i, steps) / steps);
            TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
            Input.SetTouch(p, phase);
            Host.SendGuiEvent(i == 0 ? EventType.MouseDown : i > steps ? EventType.MouseUp : EventType.MouseDrag, p);
            data.delta = p - data.position;
            data.position = p;
            if (i == 0) ExecuteEvents.Handler<IBeginDragHandler>(a)?.OnBeginDrag(data);
            else if (i <= steps) ExecuteEvents.Handler<IDragHandler>(a)?.OnDrag(data);
            else ExecuteEvents.Handler<IEndDragHandler>(a)?.OnEndDrag(data);
            Host.Step();
        }
        Input.ClearTouches();
        Wait(Settle);
        return true;
    }

    /// <summary>Runs one typed command; false when the player should stop.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "show": Console.Write(Show()); break;
            case "click": if (words.Length < 2 || !Click(words[1])) Console.WriteLine("no live button: " + string.Join(" ", words.Skip(1))); break;
            case "drag": if (words.Length < 3 || !Drag(words[1], words[2])) Console.WriteLine("no such objects"); break;
            case "wait": Wait(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f); break;
            case "quit": return false;
            default: Console.WriteLine("commands: show, click PATH, drag FROM TO, wait SECONDS, quit"); break;
        }
        return !Application.quitRequested;
    }

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Command(line)) break;
            }
            catch (Exception e)
            {
                // As the player does, an exception in a handler is logged and the game goes on.
                Debug.LogException(e);
            }
        }
    }
}
