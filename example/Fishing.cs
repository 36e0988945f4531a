using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene 4: cast, then type the letters shown before the rod's durability runs out.</summary>
    static void Fishing()
    {
        Common();
        var lake = Build.Go("Lake");
        var fishing = Build.Add<FishingEvent>(lake);
        var buttons = Buttons(lake);
        var rig = Build.Go("Fishing", lake);
        var animator = Build.Animator(rig, ("Idle", 1f, true, null), ("Cast", 1f, true, Build.Events((0.5f, "StartFishingEvent"))),
            ("Fish", 3f, false, Build.Events((2.9f, "WinFishingEvent"))));
        Build.Add<FishAnimatorEvent>(rig, new { fishEventManager = fishing });
        Build.Button("Cast", lake, () => animator.Play("Cast"), 0, -300);
        var rod = Build.Picture("Rod", rig, "rod", -100, 50);
        var fish = Build.Picture("Fish", rig, "small fish", 100, -100);
        var tip = Build.Go("Rod Tip", rod.gameObject, 20, 50);
        Build.Add<LineRenderer>(tip);
        Build.Add<FishingLine>(tip, new { fishtransform = fish.transform });
        var bobber = Build.Picture("Bobber", rig, "bobber", 100, -80);
        Build.Add<Bobble>(bobber.gameObject, new { bobbleImage = bobber, animator = Build.Animator(bobber.gameObject, ("Bobbing", 1f, true, null)), bobbleState = "Bobbing" });
        var sounds = Build.Go("Fishing Sounds", lake);
        Build.Speaker(sounds);
        var soundPlayer = Build.Add<FishingSoundPlayer>(sounds, new
        {
            bobbleSound = Build.Clip("Bobble"), mistakeSound = Build.Clip("Mistake"),
            splashSound = new[] { Build.Clip("Splash 1"), Build.Clip("Splash 2") },
        });

        var bubble = Build.Go("Letter Bubble", lake, 0, 150);
        var letter = Build.Label("Letter", bubble, "", 0, 0, 20, 20);
        var typable = Build.Go("Fish Typable", lake);
        var handler = Build.Add<FishingTypableHandler>(typable, new
        {
            typeText = letter, typedWordColor = new Color(1, 0.8f, 0), untypedWordColor = Color.white,
            fishSoundPlayer = soundPlayer, fishingEvent = fishing,
            matchSize = Build.Add<MatchSize>(typable, new { self = bubble.transform, sizeToFollowRect = letter.transform, padding = new Vector2(20, 20) }),
        });

        var durability = Build.Go("Durability", lake, 0, 250);
        var bar = Build.Picture("Durability Bar", durability);
        var win = Build.Go("Win Panel", lake);
        var lose = Build.Go("Lose Panel", lake);
        var hunger = Build.Go("Hunger Panel", lake, 0, 0, false);
        Build.Label("Hunger Message", hunger, "Mogu is too hungry to fish!");
        Build.Label("Lose Message", lose, "The fish got away...");
        foreach (var panel in new[] { win, lose, hunger }) Build.Button(panel.name.Replace("Panel", "Leave"), panel, buttons.BackButton, 0, -100);
        var mogu = Build.Go("Mogu Face", lake, -200, 0, false);
        Build.Set(fishing, new
        {
            animator, easyFishName = "Fish",
            difficultyText = Build.Label("Difficulty Text", Build.Button("Difficulty", lake, fishing.ToggleDifficulty, 0, 300).gameObject, ""),
            wrongPenalty = 2f, difficultIdentificationRequired = 6,
            fishTransform = fish.transform, fishImage = fish, difficultFishSprite = Build.Sprite("angry fish"),
            signboardFishObjects = new[] { Build.Picture("Small Fish Sign", lake, "small fish sign", 200, 300).gameObject, Build.Picture("Angry Fish Sign", lake, "angry fish sign", 200, 300, false).gameObject },
            fishStartClip = Build.Clip("Fishing Theme", 60), normalBGMClip = Build.Clip("Lake Theme", 60),
            winSoundClip = Build.Clip("Fanfare", 2), loseSoundClip = Build.Clip("Sad Trombone", 2),
            rodSprite = Build.Sprite("rod"),
            backButton = Build.Button("Back", lake, buttons.BackButton, -200, 350), losePanel = lose,
            moguMouth = Build.Picture("Mogu Mouth", mogu, "smile"), sadMouthSpite = Build.Sprite("sad mouth"),
            brokenRodSprite = Build.Sprite("broken rod"), fishingRodImage = rod,
            fishyCanvasGroup = Build.Add<CanvasGroup>(fish.gameObject), fishyTransform = fish.transform,
            fishyParticle = Build.Go("Splash Particle", fish.gameObject),
            winPanel = win, winText = Build.Label("Win Text", win, ""), moguFace = mogu,
            medalFeedback = Build.Label("Medal Feedback", win, "", 0, -40), medalImage = Build.Picture("Medal", win, null, 0, 40),
            medals = Medals(),
            durabilityGameObject = durability,
            durabilityBarGradient = new Gradient { colorKeys = Build.Keys((new Color(1, 0, 0), 0f), (new Color(0, 1, 0), 1f)) },
            durabilityBarTransform = bar.transform, durabilityBarImage = bar, maxDurability = 10f,
            identificationsRequired = 3, timeShortenedBy = 0.2f,
            fishTypable = typable, typableTextShower = bubble,
            hungerPanel = hunger, hungerConsumed = 10,
        });
        Music("Lake Theme");
    }
}
