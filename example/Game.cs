using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts a scene, runs frames of 1/30 s, turns commands into taps, key presses and
/// pointer moves, and tells what changed on the screen.
/// </summary>
public class Game
{
    public const float FrameLength = 1 / 30f;

    Dictionary<(GameObject, string), string> screen = new Dictionary<(GameObject, string), string>();
    List<string> changes = new List<string>();
    int soundsSeen, exceptionsSeen;
    GameObject pressed;

    /// <summary>Starts a scene; saved, when given, writes what an earlier session left in PlayerPrefs.</summary>
    public Game(int scene = 0, Action saved = null)
    {
        Engine.Reset();
        saved?.Invoke();
        Build.Forget();
        Scenes.Register();
        SceneManager.activeSceneChanged += (previous, next) => changes.Add("scene " + next.buildIndex);
        Engine.LoadScene(scene);
        Frame();
    }

    public bool Quit => Engine.quitRequested;

    /// <summary>The changes since the last call: what the player has seen.</summary>
    public List<string> Changes()
    {
        var seen = changes;
        changes = new List<string>();
        return seen;
    }

    /// <summary>Runs one command, then a frame, and returns what changed on the screen.</summary>
    public List<string> Run(string command)
    {
        string[] words = command.TrimStart().TrimEnd('\r', '\n').Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap": Tap(Find(arg)); break;
            case "type":
                for (int i = 0; i < arg.Length; i++)
                {
                    Tap(Key(arg[i]));
                    if (i < arg.Length - 1) Frame();
                }
                break;
            case "down":
                pressed = Find(arg);
                if (pressed == null) break;
                Input.mousePosition = pressed.transform.position;
                Input.SetMouseButton(true);
                Send(pressed, EventTriggerType.PointerDown);
                break;
            case "mouse":
                float[] xy = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                Input.mousePosition = new Vector3(xy[0], xy[1], 0);
                break;
            case "up":
                Input.SetMouseButton(false);
                if (pressed) Engine.Pointer(pressed, EventTriggerType.PointerUp);
                pressed = null;
                break;
            case "enter":
                GameObject entered = Find(arg);
                if (entered == null) break;
                Input.mousePosition = entered.transform.position;
                Send(entered, EventTriggerType.PointerEnter);
                break;
            case "exit": Send(Find(arg), EventTriggerType.PointerExit); break;
            case "set":
                int cut = arg.LastIndexOf(' ');
                Slider slider = Find(arg.Substring(0, Math.Max(0, cut)))?.GetComponent<Slider>();
                if (slider == null) changes.Add("no slider " + arg);
                else if (!slider.gameObject.activeInHierarchy) changes.Add("refused " + slider.name);
                else Engine.Guard(() => slider.value = float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture));
                break;
            case "key":
                if (Enum.TryParse(arg, true, out KeyCode key)) Input.PressKey(key);
                else changes.Add("no key " + arg);
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameLength); i > 1; i--) Frame();
                break;
            case "show": return Show();
            case "": break;
            default: changes.Add("unknown command " + words[0]); break;
        }
        Frame();
        return Changes();
    }

    public void Frame()
    {
        Engine.Frame(FrameLength);
        var now = Screen();
        var shown = now.Keys.Where(k => k.Item2 == "" && !screen.ContainsKey(k)).Select(k => k.Item1.name).ToList();
        var hidden = screen.Keys.Where(k => k.Item2 == "" && !now.ContainsKey(k)).Select(k => k.Item1.name).ToList();
        var replaced = shown.Intersect(hidden).ToList();
        shown.RemoveAll(replaced.Contains);
        hidden.RemoveAll(replaced.Contains);
        if (shown.Count > 0) changes.Add("shown " + string.Join(", ", shown));
        if (hidden.Count > 0) changes.Add("hidden " + string.Join(", ", hidden));
        foreach (var entry in now)
            if (entry.Key.Item2 != "" && (!screen.TryGetValue(entry.Key, out string before) || before != entry.Value))
                changes.Add(entry.Key.Item2 + " " + entry.Key.Item1.name + ": " + entry.Value.Split('|')[0]);
        for (; soundsSeen < Engine.sounds.Count; soundsSeen++)
            changes.Add("sound " + Engine.sounds[soundsSeen].source.name + ": " + Engine.sounds[soundsSeen].clip.name);
        for (; exceptionsSeen < Engine.exceptions.Count; exceptionsSeen++)
            changes.Add("exception " + Engine.exceptions[exceptionsSeen].GetType().Name + ": " + Engine.exceptions[exceptionsSeen].Message);
        screen = now;
    }

    /// <summary>The whole screen: every object shown, with its text, sprite and animator state.</summary>
    public List<string> Show() =>
        Screen().Select(e => e.Key.Item2 == "" ? e.Key.Item1.name : "  " + e.Key.Item2 + ": " + e.Value.Split('|')[0]).ToList();

    static Dictionary<(GameObject, string), string> Screen()
    {
        var now = new Dictionary<(GameObject, string), string>();
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            now[(go, "")] = "";
            if (go.GetComponent<Text>() is Text text && text.enabled) now[(go, "text")] = text.text.Replace("\n", "\\n");
            if (go.GetComponent<Image>() is Image image && (image.sprite != null || !image.enabled)) now[(go, "image")] = image.enabled ? image.sprite.name : "off";
            if (go.GetComponent<CanvasGroup>() is CanvasGroup group) now[(go, "alpha")] = group.alpha.ToString("0.0", CultureInfo.InvariantCulture);
            if (go.GetComponent<Animator>() is Animator animator && animator.state != null) now[(go, "anim")] = animator.state + "|" + animator.plays;
        }
        return now;
    }

    /// <summary>An object by name, shown ones first; a miss is reported.</summary>
    public GameObject Find(string name)
    {
        GameObject go = Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (go == null) changes.Add("no object " + name);
        return go;
    }

    /// <summary>The key for a character: the active scene's own keys first, else the shared keyboard's.</summary>
    GameObject Key(char c)
    {
        string name = c == ' ' ? "Key Space" : "Key " + c;
        var keys = Engine.Objects.Where(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase))
            .OrderBy(o => o.scene.buildIndex < 0 ? 1 : 0).ThenBy(o => o.name == name ? 0 : 1).ToList();
        if (keys.Count == 0) changes.Add("no key " + name);
        return keys.FirstOrDefault();
    }

    void Tap(GameObject go)
    {
        if (go == null || !Send(go, EventTriggerType.PointerDown)) return;
        Input.mousePosition = go.transform.position;
        Engine.Pointer(go, EventTriggerType.PointerUp);
        Engine.Pointer(go, EventTriggerType.PointerClick);
    }

    bool Send(GameObject go, EventTriggerType type)
    {
        if (go == null) return false;
        bool taken = Engine.Pointer(go, type);
        if (!taken) changes.Add("refused " + go.name);
        return taken;
    }
}
