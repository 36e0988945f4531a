using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The conversation log: their and our bubble templates, cloned under the scrolling text parent.</summary>
    static void Conversation(GameObject scene)
    {
        var canvas = Build.Add<Canvas>(Build.Go("Chat Canvas", scene));
        var templates = Build.Go("Templates", canvas.gameObject);
        Build.Add<ConversationLogger>(Build.Go("Conversation Logger", scene), new
        {
            theirTextPrefab = Build.Label("Their Text", templates, "", -50, 100, 300).gameObject,
            ourTextPrefab = Build.Label("Our Text", templates, "", 50, 50, 300).gameObject,
            canvas, textParent = Build.Go("Conversation", canvas.gameObject).transform,
        });
    }

    /// <summary>Scene 6: the story keyboard, which takes only the next letter of the story's reply.</summary>
    static void Learning()
    {
        Common();
        var room = Build.Go("Learning");
        var manager = Build.Add<KeyboardManager>(room);
        var story = new List<Storyline>
        {
            new Storyline
            {
                theCurrentMessage = "Ready for a story?", thePlayerReply = "",
                thePossibleReplies = new[] { "Hi, I'm ready.", "Hello!", "Hi! Let's go.", "...Okay." }, indexToJump = new[] { 0, 0, 0, 0 },
            },
        };
        Build.Add<StoryManager>(Build.Go("Story Manager", room), new { dialogueList = story });
        var keyboard = Build.Go("Story Keyboard", room, 0, -600);
        var alphabet = Build.Go("Story Alphabet", keyboard);
        var symbols = Build.Go("Story Symbols", keyboard);
        string letters = "abcdefghijklmnopqrstuvwxyz";
        foreach (char c in letters + ".?")
        {
            string value = c.ToString();
            var page = char.IsLetter(c) ? alphabet : symbols;
            int index = char.IsLetter(c) ? letters.IndexOf(c) : c == '.' ? 0 : 1;
            Build.Button("Key " + c, page, () => { manager.AddLetterToInputFeedback(value); StoryManager.Instance.CheckInput(value); }, index % 10 * 40 - 180, -(index / 10) * 50, value);
        }
        Build.Button("Key Symbols", keyboard, manager.OnChangeSymbols, -220, -150, "?123");
        Build.Button("Backspace", keyboard, manager.RemoveLastLetterFromInputFeedback, 220, -100);
        Build.Button("Send", keyboard, manager.SubmitText, 220, -150);
        Build.Button("Handle", keyboard, manager.PointerOnKeyboardHandle, 0, 50);
        var input = Build.Label("Input Text", room, "", 0, -200, 300);
        Build.Set(manager, new
        {
            keyboardParent = keyboard.transform, inputFeedbackCanvasGroup = Build.Add<CanvasGroup>(input.gameObject),
            inputFeedbackText = input, alphabetsKeyboardParent = alphabet, symbolsKeyboardParent = symbols,
            _isKeyboardOpen = true, story,
        });
        Conversation(room);
        var buttons = Buttons(room);
        Build.Button("Back", room, () => buttons.ChangeScene(3), -200, 350);
        Music("Story Theme");
    }

    /// <summary>Scene 11: a chat that asks the player's age, gender and camera, on a keyboard of its own.</summary>
    static void Chat()
    {
        Common();
        var room = Build.Go("Chat");
        var chat = Build.Add<SceneOneHandler>(room);
        var keyboard = Build.Go("Chat Keyboard", room, 0, -600);
        var alphabet = Build.Go("Chat Alphabet", keyboard, 0, 0, false);
        var symbols = Build.Go("Chat Symbols", keyboard);
        string letters = "abcdefghijklmnopqrstuvwxyz", digits = "0123456789";
        foreach (char c in letters + digits)
        {
            int index = char.IsLetter(c) ? letters.IndexOf(c) : digits.IndexOf(c);
            var key = Build.Go("Key " + c, char.IsLetter(c) ? alphabet : symbols, index % 10 * 40 - 180, -(index / 10) * 50);
            Build.Add<Image>(key);
            Build.Label("Chat Label " + c, key, c.ToString());
            Build.On(key, EventTriggerType.PointerDown, data => chat.FingerDownOnKey(key));
            Build.On(key, EventTriggerType.PointerUp, data => chat.FingerUpOnSameKey(key));
            Build.On(key, EventTriggerType.PointerExit, data => chat.FingerExitKey());
        }
        Build.Button("Enter", keyboard, chat.SubmitAnswer, 220, -150);
        Build.Button("Backspace", keyboard, chat.Backspace, 220, -100);
        var popup = Build.Label("Chat Key Popup", keyboard, "");
        var gender = Build.Go("Gender Symbols", room, 0, 100);
        var camera = Build.Go("Camera Permission", room, 0, 0, false);
        Build.Label("Camera Question", camera, "Allow camera?");
        List<SceneOneHandler.Message> Messages(params (string text, float delay)[] messages) =>
            messages.Select(m => new SceneOneHandler.Message { message = m.text, delay = m.delay }).ToList();
        Build.Set(chat, new
        {
            keyboardParent = keyboard.transform, keyboardCanvasGroup = Build.Add<CanvasGroup>(keyboard, new { blocksRaycasts = false }),
            touchFeedbackGameObject = popup.gameObject, touchFeedbackText = popup,
            inputFeedbackText = Build.Label("Answer Text", room, "", 0, -200, 300),
            alphabetsKeyboardParent = alphabet, symbolsKeyboardParent = symbols,
            ageFeedbackText = Build.Label("Age Question", room, "How old are you?", 0, 250, 300),
            kidAgeResponseList = Messages(("Only <AGE>? Ask a grown-up first.", 0.5f)),
            teenAgeResponseList = Messages(("<AGE>, a teenager then.", 0.5f)),
            adultAgeResponseList = Messages(("<AGE> already? A grown-up!", 0.5f), ("Grown-ups type fast.", 0.5f)),
            oldAgeResponseList = Messages(("<AGE>! You have seen a lot.", 0.5f)),
            liarAgeResponseList = Messages(("<AGE>? I don't believe you.", 0.5f)),
            genderSymbolCanvasGroup = Build.Add<CanvasGroup>(gender, new { alpha = 0f }),
            maleGenderSymbol = Build.Button("Male", gender, () => chat.ChooseGender(true), -50, 0).transform,
            femaleGenderSymbol = Build.Button("Female", gender, () => chat.ChooseGender(false), 50, 0).transform,
            maleResponseList = Messages(("Nice to meet you, sir.", 0.5f)),
            femaleResponseList = Messages(("Nice to meet you, madam.", 0.5f)),
            allowCameraPermission = camera,
            cameraDenyMaleResponseList = Messages(("Fine, sir, no pictures.", 0.5f)),
            cameraDenyFemaleResponseList = Messages(("Fine, madam, no pictures.", 0.5f)),
            cameraAllowMaleResponseList = Messages(("Smile, sir!", 0.5f)),
            cameraAllowFemaleResponseList = Messages(("Smile, madam!", 0.5f)),
        });
        Build.Button("Allow", camera, () => chat.AllowCameraPosition(true), -50, -50);
        Build.Button("Deny", camera, () => chat.AllowCameraPosition(false), 50, -50);
        Conversation(room);
    }
}
