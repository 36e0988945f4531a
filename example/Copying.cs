using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Scene 8: copy the words shown, word by word, until the time runs out.</summary>
    static void Copying()
    {
        Common();
        var desk = Build.Go("Desk");
        var copy = Build.Add<CopyManager>(desk);
        var buttons = Buttons(desk);
        var game = Build.Go("Game Panel", desk);
        var textPanel = Build.Go("Text Panel", game, 0, 150);
        var end = Build.Go("End Panel", desk, 0, 0, false);
        var mogu = Build.Picture("Mogu", desk, "body", -200, 0);
        Build.Set(copy, new
        {
            numberOfCharacters = 60,
            Medals = Medals(),
            Medal = Build.Picture("Medal", end, null, 0, 40),
            typedWordColor = new Color(1, 0.8f, 0), untypedWordColor = Color.white,
            pendingDeleteColor = new Color32(128, 128, 128, 255),
            timeLimit = 60f, timeLimitBar = Build.Picture("Time Bar", game, null, 0, 300).transform,
            hiddenText = Build.Label("Hidden Text", textPanel, "", 0, 0, 200, 20),
            displayText = Build.Label("Display Text", textPanel, "", 0, 0, 200, 20),
            endPanel = end, showTextObject = textPanel, gamePanel = game,
            correctText = Build.Label("Result Text", end, ""),
            medalFeedbackText = Build.Label("Medal Feedback", end, "", 0, -40),
            moguAnimator = Build.Animator(mogu.gameObject, ("Idle", 1f, true, null), ("Copy", 1f, true, null)),
            moguCopyStateName = "Copy",
            wrongWordClip = Build.Clip("Mistake"), startedMusic = Build.Clip("Typing Theme", 60),
            normalMusic = Build.Clip("Menu Theme", 60), endClip = Build.Clip("Bell", 2),
        });
        Build.Button("Start", game, copy.StartGame, 0, -250);
        Build.Button("Key Space", game, copy.Spacebar, 0, -200);
        Build.Button("Back", desk, () => buttons.ChangeScene(3), -200, 350);
        Music("Menu Theme");
    }
}
