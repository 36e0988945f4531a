using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene 5: dig up a fruit while typing the words of the flies that attack the fence.</summary>
    static void Harvesting()
    {
        Common();
        var field = Build.Go("Field");
        var harvest = Build.Add<HarvestManager>(field);
        var buttons = Buttons(field);
        var main = Build.Go("Main", field);
        var moguHolder = Build.Go("Mogu Holder", main, -150, -150);
        var mogu = Build.Picture("Mogu", moguHolder, "body");
        var animator = Build.Animator(mogu.gameObject, ("Idle", 1f, true, null), ("Harvest", 1f, true, null),
            ("Run", 1.5f, false, Build.Events((1.5f, "FinishedRun"))), ("Cheer", 1f, true, null));
        var lose = Build.Go("Lose Panel", field, 0, 0, false);
        Build.Label("Lose Message", lose, "The flies ate the crop...");
        Build.Add<HarvestMoguAnimatorCallback>(mogu.gameObject, new { losePanel = lose });
        var win = Build.Go("Win Panel", field, 0, 0, false);
        foreach (var panel in new[] { win, lose }) Build.Button(panel.name.Replace("Panel", "Leave"), panel, () => buttons.ChangeScene(3), 0, -100);
        var ui = Build.Go("Game UI", main, 0, 0, false);
        var health = Build.Picture("Health Bar", ui, null, 0, 300);
        var flies = Build.Go("Flies", main);

        var fly = Build.Go("Fly", flies, 0, 0, false);
        var flyBubble = Build.Picture("Fly Bubble", fly, "fly");
        var word = Build.Label("Fly Word", fly, "", 0, 0, 100);
        Build.Add<FlyLogic>(fly, new
        {
            typeText = word, typedWordColor = new Color(1, 0.8f, 0), untypedWordColor = Color.white,
            matchSize = Build.Add<MatchSize>(fly, new { self = flyBubble.transform, sizeToFollowRect = word.transform, padding = new Vector2(20, 20) }),
            destinationTransform = Build.Go("Fence", main, 0, -100).transform,
            timeToTravel = 4f, hitInterval = 1f,
            deadSoundClip = Build.Clip("Fly Squashed"), disappearSpeed = 2f,
            canvasgroup = Build.Add<CanvasGroup>(fly), wrongAudioClip = Build.Clip("Mistake"),
        });

        string[] fruits = { "Babana", "Appie", "Avocagu" };
        Build.Set(harvest, new
        {
            fruitSprites = fruits.Select(Build.Sprite).ToArray(),
            medals = Medals(),
            fruitNames = fruits,
            beginText = Build.Label("Begin Text", Build.Button("Start", field, harvest.StartGame, 0, -250).gameObject, ""),
            harvestBagImage = Build.Picture("Harvest Bag", field, null, 150, -250),
            fruitInSoilImage = Build.Picture("Fruit In Soil", main, null, 0, -200),
            spawnInterval = new[] { 3f, 2f, 1.5f },
            enemyParentTransform = flies.transform,
            spawnTransform = new[] { (RectTransform)Build.Go("Spawn Left", main, -150, 300).transform, (RectTransform)Build.Go("Spawn Right", main, 150, 300).transform },
            enemyPrefab = fly,
            damage = new[] { 10f, 15f, 20f },
            maxHealth = 100f, currentHealth = 100f,
            healthbar = health.transform, healthbarImage = health,
            healthbarGradient = new Gradient { colorKeys = Build.Keys((new Color(1, 0, 0), 0f), (new Color(1, 1, 0), 0.5f), (new Color(0, 1, 0), 1f)) },
            lerpSpeed = 2f,
            shovel = Build.Picture("Shovel", ui, "shovel", 50, -200),
            progressBar = Build.Picture("Progress Bar", ui, null, 0, 250),
            fruitTransform = Build.Go("Growing Fruit", main, 0, -220).transform,
            fruitMoveDistance = 30f, timeNeededToHarvest = 15f,
            animator, harvestClip = "Harvest", runClip = "Run", winClip = "Cheer",
            GameUIParentObject = ui, winPanel = win,
            obtainedFeedbackText = Build.Label("Obtained Text", win, ""),
            obtainedFeedbackImage = Build.Picture("Obtained Fruit", win, null, 0, 40),
            medalFeedback = Build.Label("Medal Feedback", win, "", 0, -40),
            medalImage = Build.Picture("Medal", win, null, 60, 40),
            moguParent = moguHolder.transform, mainParent = main.transform,
            normalBGMClip = Build.Clip("Field Theme", 60), playBGMClip = Build.Clip("Harvest Theme", 60),
            winSoundClip = Build.Clip("Fanfare", 2), loseSoundClip = Build.Clip("Sad Trombone", 2),
            digSoundEffect = Build.Clip("Dig"), digInterval = 1f, flyHitFenceSound = Build.Clip("Fence Hit"),
            consumeAmount = 5,
        });
        Build.Button("Difficulty", field, harvest.ToggleDifficulty, 0, 300);
        Build.Button("Back", field, () => buttons.ChangeScene(3), -200, 350);
        Music("Field Theme");
    }
}
