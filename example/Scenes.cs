using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scenes of the build list, as MySceneManager.Scenes numbers them, plus 10 (Intro) and 11 (Chat).
/// Every scene first builds the common objects that the splash scene keeps alive, so any scene can be
/// started on its own; their duplicates remove themselves.
/// </summary>
public static partial class Scenes
{
    public static readonly Dictionary<int, System.Action> BuildList = new Dictionary<int, System.Action>
    {
        [0] = Splash,
        [1] = Menu,
        [2] = Customisation,
        [3] = Map,
        [4] = Fishing,
        [5] = Harvesting,
        [6] = Learning,
        [8] = Copying,
        [10] = Intro,
        [11] = Chat,
    };

    public static void Register()
    {
        foreach (var scene in BuildList) Engine.AddScene(scene.Key, scene.Value);
    }

    static void Common()
    {
        var manager = Build.Go("Scene Manager");
        Build.Add<MySceneManager>(manager, new { loadingPanel = Build.Go("Loading Panel", manager, active: false) });
        Build.Add<TypableWords>(Build.Go("Typable Words"));
        OnScreenKeyboard();
        Build.Add<MoguStats>(Build.Go("Mogu Stats"), new
        {
            hungerStates = States(("Starving", 20), ("Hungry", 50), ("Peckish", 80), ("Full", 100)),
            hungerValue = 50, maxHungerValue = 100,
            happinessStates = States(("Sad", 0), ("Okay", 40), ("Happy", 60), ("Joyful", 80)),
            happinessValue = 50, maxHappinessValue = 100,
        });
        Build.Add<HighScoresManager>(Build.Go("High Scores"), new
        {
            fishingBronzeMedalScore = 30f, fishingSilverMedalScore = 20f, fishingGoldMedalScore = 10f,
            harvestBronzeMedalNeeded = 5, harvestSilverMedalNeeded = 20, harvestGoldMedalNeeded = 50,
            WPMBronzeMedalNeeded = 30, WPMSilverMedalNeeded = 50, WPMGoldMedalNeeded = 70,
        });
        Build.Add<SpriteHolders>(Build.Go("Sprite Holders"), new
        {
            bodyColorList = Colors(("Cream", new Color32(255, 240, 200, 255)), ("Pink", new Color32(255, 180, 200, 255)), ("Mint", new Color32(180, 255, 210, 255))),
            faceColorList = Colors(("White", new Color32(255, 255, 255, 255)), ("Peach", new Color32(255, 220, 190, 255)), ("Grey", new Color32(200, 200, 200, 255))),
            faceTypeList = Named("round face", "square face"),
            eyesTypeList = Named("dot eyes", "happy eyes"),
            mouthTypeList = Named("smile", "open mouth"),
            bodyScaleFactor = 10f,
        });
        var clips = Build.Go("Sound Clips Player");
        Build.Speaker(clips);
        Build.Add<SoundClipsPlayer>(clips, new { sceneChangeClip = Build.Clip("Scene Change") });
        var music = Build.Go("BGM Player");
        Build.Speaker(music);
        Build.Add<bgmPlayer>(music);
        Build.Speaker(Build.Go("SFX Player")).gameObject.tag = "SFXPlayer";
    }

    /// <summary>The shared keyboard: letters a-z, then a page of 0-9, '.' and '?', shift and $123.</summary>
    static void OnScreenKeyboard()
    {
        var keyboardObject = Build.Go("Keyboard", null, 0, -300);
        var keyboard = Build.Add<Keyboard>(keyboardObject);
        var alphabet = Build.Go("Alphabet", keyboardObject);
        var symbols = Build.Go("Symbols", keyboardObject);
        var labels = new List<Text>();
        string letters = "abcdefghijklmnopqrstuvwxyz";
        for (int i = 0; i < letters.Length; i++) labels.Add(Key(letters[i], alphabet, i));
        string others = "0123456789.?";
        for (int i = 0; i < others.Length; i++) Key(others[i], symbols, i);
        var shift = Build.Button("Key Shift", keyboardObject, keyboard.ToggleCaps, -220, -150, "shift");
        var change = Build.Button("Key $123", keyboardObject, keyboard.ChangeKeyboard, 220, -150, "$123");
        Build.Speaker(Build.Go("Key Sound", keyboardObject));
        var popup = Build.Label("Key Popup", keyboardObject, "");
        Build.Add<KeyboardTouchFeedback>(keyboardObject, new { touchFeedbackGameObject = popup.gameObject, touchFeedbackText = popup });
        Build.Set(keyboard, new
        {
            keyboardTapSound = Build.Clip("Key Tap"),
            keyboardCanvasParent = keyboardObject,
            alphabetParent = alphabet,
            symbolsParent = symbols,
            changeSymbolText = change.GetComponentInChildren<Text>(),
            capitaliseButtonImage = shift.GetComponent<Image>(),
            capitalisedSprite = Build.Sprite("shift on"),
            unCapitalisedSprite = Build.Sprite("shift off"),
            textToCapitalise = labels.ToArray(),
        });
    }

    static Text Key(char c, GameObject page, int index)
    {
        var key = Build.Go("Key " + c, page, index % 10 * 40 - 180, -(index / 10) * 50);
        Build.Add<Image>(key);
        Build.Add<EventTrigger>(key);
        Build.Add<KeyboardSingleInputDelegate>(key, new { inputValue = c.ToString() });
        return Build.Label("Label " + c, key, c.ToString());
    }

    static List<MoguStats.NameValuePair> States(params (string name, int value)[] states) =>
        states.Select(s => new MoguStats.NameValuePair { name = s.name, value = s.value }).ToList();

    static List<NamedColor> Colors(params (string name, Color32 color)[] colors) =>
        colors.Select(c => new NamedColor { colorName = c.name, color = c.color }).ToList();

    static List<NamedSprite> Named(params string[] names) =>
        names.Select(n => new NamedSprite { spriteName = n, sprite = Build.Sprite(n) }).ToList();

    static ButtonScript Buttons(GameObject scene) => Build.Add<ButtonScript>(Build.Go("Buttons", scene), new { buttonPress = Build.Clip("Button Press") });

    static Sprite[] Medals() => new[] { Build.Sprite("bronze medal"), Build.Sprite("silver medal"), Build.Sprite("gold medal") };

    static void Music(string clip) => Build.Add<bgmManager>(Build.Go("Music"), new { bgmClip = Build.Clip(clip, 60) });

    static void Splash()
    {
        Common();
        var splash = Build.Go("Splash");
        var welcome = Build.Label("Welcome Text", splash, "", 0, 100, 300, 24);
        Build.Add<SplashTrackable>(splash, new { splashText = welcome, typedWordColor = new Color(1, 0.8f, 0), untypedWordColor = Color.white });
        Build.Add<MenuHandler>(Build.Go("Menu Handler"), new { SplashTrackableScriptHolder = splash });
        Music("Title Theme");
        Build.Add<EditorTestScript>(Build.Go("Editor Test"));
    }

    static void Intro()
    {
        Common();
        var intro = Build.Go("Intro");
        var eyes = Build.Picture("Eyes", intro, "dot eyes");
        var handler = Build.Add<SceneZeroHandler>(intro, new
        {
            audio = Build.Speaker(intro, "Mogu Cry"),
            animator = Build.Animator(intro, ("Idle", 1f, true, null), ("Pressed", 1.5f, false, Build.Events((0.3f, "PlayAudio"), (1.5f, "ChangeScene")))),
            eyesAnimator = Build.Animator(eyes.gameObject, ("Eyes Idle", 1f, true, null), ("Eyes Angry", 1f, false, null)),
            eyesAngryState = "Eyes Angry",
        });
        Build.Button("Mogu", intro, handler.PlayAnimation, 0, 0);
        Music("Title Theme");
    }
}
