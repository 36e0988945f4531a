using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene 1: the pet, feeding, patting, the stats board and the way to the other scenes.</summary>
    static void Menu()
    {
        Common();
        var menu = Build.Go("Menu");
        var mogu = Build.Go("Mogu", menu);
        var body = Build.Picture("Body", mogu, "body");
        var face = Build.Picture("Face", mogu, "round face");
        var eyes = Build.Picture("Eyes", face.gameObject, "dot eyes");
        var mouth = Build.Picture("Mouth", face.gameObject, "smile");
        var animator = Build.Animator(mogu, ("Idle", 1f, true, null), ("Pat", 1f, true, null),
            ("Chew", 2f, false, Build.Events((0f, "StartEating"), (1.2f, "FinishedChewing"), (2f, "EndEating"))));
        Build.Add<Customiser>(mogu, new
        {
            bodyRectTransform = body.transform, faceRectTransform = face.transform,
            upperFacePosition = Build.Go("Face Top", mogu, 0, 30).transform,
            lowerFacePosition = Build.Go("Face Bottom", mogu, 0, -10).transform,
            body, face, eyes, mouth,
        });
        var happiness = Build.Label("Happiness Text", menu, "", -150, 250);
        var pat = Build.Add<MoguPat>(mogu, new
        {
            moguAnimator = animator, moguPat = "Pat", moguDefault = "Idle",
            patEyes = Build.Sprite("pat eyes"), patMouth = Build.Sprite("pat mouth"), moguEyes = eyes, moguMouth = mouth,
            valueToIncrease = 10, timeNeeded = 1f, moguHappinessText = happiness,
        });
        Build.Add<MainMoguAnimatorCallback>(mogu, new
        {
            moguEyeImage = eyes, chewingEyes = Build.Sprite("chewing eyes"), doneChewingEyes = Build.Sprite("happy eyes"),
            moguMouthImage = mouth, chewingMouth = Build.Sprite("chewing mouth"), doneChewingMouth = Build.Sprite("open mouth"),
        });
        Build.Add<Collider2D>(mogu, new { size = new Vector2(200, 200) }).tag = "Edible";
        Build.On(mogu, EventTriggerType.PointerEnter, data => pat.PointerEnter());
        Build.On(mogu, EventTriggerType.PointerExit, data => pat.PointerExit());
        Build.Add<FaceManager>(face.gameObject, new
        {
            minRandomTimeBlink = 1f, maxRandomTimeBlink = 3f,
            faceAnimator = Build.Animator(face.gameObject, ("Face Normal", 1f, true, null), ("Face Blink", 0.2f, false, null), ("Face Angry", 1f, true, null)),
            normalAnimatorStateName = "Face Normal", blinkAnimatorStateName = "Face Blink", angryAnimatorStateName = "Face Angry",
        });
        Build.Add<KeepRotating>(Build.Picture("Sun", menu, "sun", 200, 250).gameObject, new { rotationStrength = 10f, rotationSpeed = 2f, rotationAxis = KeepRotating.Axis.z });
        var notes = Build.Go("Notes", menu, 150, 100);
        Build.Add<SinWaveJump>(notes, new
        {
            transformsToJump = new[] { 1, 2, 3 }.Select(i => (RectTransform)Build.Picture("Note " + i, notes, "note", i * 20).transform),
            speed = 3f, height = 10f, interval = 0.5f,
        });

        Feeding(menu, mogu, mouth, animator);

        var medals = Medals();
        Build.Add<StatsShower>(Build.Go("Stats", menu, -150, 150), new
        {
            medals,
            fishingMedalShower = Build.Picture("Fishing Medal", menu), fishingHighscoreText = Build.Label("Fishing Score", menu, "--"),
            harvestMedalShower = Build.Picture("Harvest Medal", menu), harvestHighscoreText = Build.Label("Harvest Score", menu, "--"),
            WPMMedalShower = Build.Picture("WPM Medal", menu), WPMHighscoreText = Build.Label("WPM Score", menu, "--"),
        });

        var buttons = Buttons(menu);
        Build.Button("Customise", menu, () => { buttons.ChangeScene(2); buttons.butonPressSound(); }, -100, -350);
        Build.Button("Map", menu, () => { buttons.ChangeScene(3); buttons.butonPressSound(); }, 100, -350);
        BackPanel(buttons);
        Music("Menu Theme");
    }

    static void Feeding(GameObject menu, GameObject mogu, Image mouth, Animator animator)
    {
        var feedButton = Build.Button("Feed", menu, () => FeedHandler.Instance.ShowFoods(), 0, -300, "Feed!");
        var panel = Build.Go("Fruit Panel", menu, 0, -400);
        var group = Build.Add<CanvasGroup>(panel, new { blocksRaycasts = false });
        string[] fruits = Enum.GetNames(typeof(Fruit));
        var images = new Image[fruits.Length];
        var counters = new Text[fruits.Length];
        for (int i = 0; i < fruits.Length; i++)
        {
            images[i] = Build.Picture(fruits[i], panel, fruits[i], (i - 1) * 100);
            Build.Add<EventTrigger>(images[i].gameObject);
            Build.Add<DraggableFruit>(images[i].gameObject, new { myType = (Fruit)i });
            counters[i] = Build.Label(fruits[i] + " Count", images[i].gameObject, "0", 0, -40);
        }
        var canEat = Build.Add<CanvasGroup>(Build.Label("Can Eat", menu, "Yum?", 0, 150).gameObject, new { alpha = 0f });
        var dragged = Build.Picture("Dragged Fruit", menu, null, 0, 0, false);
        Build.Add<FruitCollisionChecker>(dragged.gameObject, new { CanEatCanvasGroup = canEat, appearLerpSpeed = 2f });
        Build.Add<Collider2D>(dragged.gameObject, new { size = new Vector2(50, 50), isTrigger = true });
        Build.Add<FeedHandler>(Build.Go("Feed Handler", menu), new
        {
            eatingClips = new[] { Build.Clip("Munch"), Build.Clip("Crunch") },
            fruitImages = images, fruitCounterText = counters,
            fruitSprites = Array.ConvertAll(fruits, Build.Sprite),
            foodValues = new[] { 10, 20, 30 },
            disabledColor = new Color(0.5f, 0.5f, 0.5f),
            feedCanvasGroup = group, feedButtonText = feedButton.GetComponentInChildren<Text>(),
            hideAnchor = Build.Go("Fruit Hide Anchor", menu, 0, -400).transform,
            showAnchor = Build.Go("Fruit Show Anchor", menu, 0, -200).transform,
            fruitsParentRectTransform = panel.transform, lerpSpeed = 3f,
            draggedFruitImage = dragged,
            hungerFeedbackText = Build.Label("Hunger Text", menu, "", 150, 250),
            stuffedCrossImage = Build.Picture("Stuffed Cross", menu, "cross", 150, 220),
            moguMouth = mouth, sadMouthSprite = Build.Sprite("sad mouth"),
            moguAnimator = animator, moguChewAnimationName = "Chew",
        });
    }

    /// <summary>Under a Canvas, the hidden "Back Panel" that the back key shows: Yes goes back, No hides it.</summary>
    static void BackPanel(ButtonScript buttons)
    {
        var canvas = Build.Go("Canvas");
        Build.Add<Canvas>(canvas);
        var panel = Build.Go("Back Panel", canvas, 0, 0, false);
        Build.Add<BackPanel>(panel);
        Build.Label("Back Question", panel, "Leave?", 0, 50);
        Build.Button("Yes", panel, buttons.BackButton, -50, 0);
        Build.Button("No", panel, () => panel.SetActive(false), 50, 0);
    }
}
