/*
 * Drives the story scene (6) and the chat scene (11) and checks the log lines that each Game.Do
 * call returns, such as "text <object>: <content>". In the story scene the keyboard only accepts
 * the next letter of a reply that still fits. The chat scene asks for age, gender and camera
 * permission. Said reduces the lines to the pet's bubbles, so a test can compare the order of the
 * dialogue as a list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConversationTests
{
    /// <summary>
    /// Builds the expected Input Text line, with the typed part in the first colour tag and the
    /// untyped rest of the reply in the second.
    /// </summary>
    static string Input(string typed, string rest) => "text Input Text: > <color=#ffffffff>" + typed + "</color><color=#c0c0c0ff>" + rest + "</color>";

    /// <summary>What the pet said, in order.</summary>
    static List<string> Said(List<string> lines) => lines.Where(l => l.StartsWith("text Their Text(Clone): ")).Select(l => l.Substring(24)).ToList();

    [Fact]
    public void TheStoryKeyboardTakesOnlyTheNextLetterOfTheReply()
    {
        var game = Play.Scene(6);

        // x is not the next letter of any reply, so the keystroke is dropped and no Input Text
        // line is logged.
        Assert.DoesNotContain(game.Do("type x"), l => l.StartsWith("text Input Text"));
        var typed = game.Do("type hi");
        // One command can log several updates: h gives a capital "H", and i brings the ", " that
        // follows it.
        Assert.Contains(Input("H", "i, I'm ready."), typed);
        Assert.Contains(Input("Hi, ", "I'm ready."), typed);
        Assert.Contains(Input("Hi, I'", "m ready."), game.Do("type i"));
        // Backspace removes the whole last chunk "I'", not just one character.
        Assert.Contains(Input("Hi, ", "I'm ready."), game.Do("tap Backspace"));
        game.Do("type imready", "tap Key Symbols");
        Assert.Contains(Input("Hi, I'm ready.", ""), game.Do("type ."));

        var sent = game.Do("tap Send");
        Assert.True(sent.Shows("Our Text(Clone)"));
        Assert.Contains("text Our Text(Clone): Hi, I'm ready.", sent);
        Assert.Contains(Input("", "Hi, I'm ready."), sent);

        var keyboard = game.Find("Story Keyboard").transform;
        var input = game.Find("Input Text").GetComponent<CanvasGroup>();
        // The first tap on the Handle slides the keyboard to -600 and fades the input out, and a
        // second tap restores both.
        game.Do("tap Handle", "wait 1");
        Assert.Equal(-600f, keyboard.position.y);
        Assert.Equal(0f, input.alpha);
        game.Do("tap Handle", "wait 1");
        Assert.Equal(0f, keyboard.position.y);
        Assert.Equal(1f, input.alpha);
    }

    [Fact]
    public void TheStoryManagerFollowsTheRepliesThatStillMatch()
    {
        Play.Scene(6);
        var story = StoryManager.Instance;

        Assert.Equal("H", story.CheckInput("h"));
        Assert.Equal("i, ", story.CheckInput("i"));
        Assert.Null(story.CheckInput("e"));

        // A fresh scene is loaded because the earlier letters narrowed the replies.
        Play.Scene(6);
        story = StoryManager.Instance;
        Assert.Equal(new[] { "H", "e", "l", "l", "o!" }, new[] { "h", "e", "l", "l", "o" }.Select(story.CheckInput));
        Assert.Null(story.CheckInput("i"));

        Play.Scene(6);
        Assert.Equal("...O", StoryManager.Instance.CheckInput("o"));
    }

    [Fact]
    public void TheChatAsksAgeGenderAndCameraThenTypesTheAnswer()
    {
        var game = Play.Scene(11);
        var logger = ConversationLogger.Instance;
        // A second logger must not replace the Instance.
        new GameObject("Second Logger").AddComponent<ConversationLogger>();
        Assert.Same(logger, ConversationLogger.Instance);

        // Keys typed before the wait are refused, and after it the answer shows the "> ..."
        // placeholder.
        Assert.Contains("refused Key 2", game.Do("type 2"));
        game.Do("wait 1");
        Assert.Equal("<color=#c0c0c0ff>> ...</color>", game.Find("Answer Text").GetComponent<Text>().text);
        // Only three digits are kept, so "2501" shows as 250 and Backspace leaves 25.
        game.Do("tap Backspace", "type 2501");
        Assert.Equal("<color=#c0c0c0ff>> </color><color=#ffffffff>250</color>", game.Find("Answer Text").GetComponent<Text>().text);
        game.Do("tap Backspace");

        var age = game.Do("tap Enter", "wait 0.2", "tap Enter", "wait 3");
        Assert.Contains("text Age Question: How old are you?\\n<color=#ff0000ff>25</color>", age);
        Assert.Equal(new[] { "I see...", "<color=#ff0000ff>25</color> already? A grown-up!", "Grown-ups type fast.", "Anyways..", "What about your gender?" }, Said(age));
        Assert.True(age.Shows("Gender Symbols"));
        Assert.False(game.Find("Chat Keyboard").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(-600f, game.Find("Chat Keyboard").transform.position.y);

        // Tapping Male only asks for confirmation, Female switches the answer, and tapping Female
        // again confirms it with "Yes.".
        var male = game.Do("tap Male");
        Assert.Contains("text Our Text(Clone): I'm MALE.", male);
        Assert.Contains("text Their Text(Clone): Are you sure?", male);
        Assert.Contains("text Our Text(Clone): I'm FEMALE", game.Do("tap Female"));
        var confirmed = game.Do("tap Female", "wait 3");
        Assert.Contains("text Our Text(Clone): Yes.", confirmed);
        Assert.Contains("text Their Text(Clone): Nice to meet you, madam.", confirmed);
        Assert.Contains("text Their Text(Clone): Can I use your camera? winkwink", confirmed);

        var camera = game.Do("tap Deny", "wait 3");
        Assert.Contains("text Our Text(Clone): You can't.", camera);
        Assert.Contains("text Their Text(Clone): Fine, madam, no pictures.", camera);
        Assert.Contains("text Their Text(Clone): Are you ready?", camera);
        // The last answer is fixed: three keystrokes of any letters fill in "Yes" and leave
        // nothing untyped.
        Assert.Contains("text Answer Text: <color=#c0c0c0ff>> </color><color=#ffffffff>Yes</color><color=#c0c0c0ff></color>", game.Do("type xyz"));
    }

    [Fact]
    public void EachAgeBracketGetsItsOwnAnswerAndAConfirmedManWhoAllowsTheCameraIsThanked()
    {
        foreach (var (age, answer) in new[] { (7, "<AGE>? I don't believe you."), (8, "Only <AGE>? Ask a grown-up first."), (13, "<AGE>, a teenager then."),
            (22, "<AGE> already? A grown-up!"), (41, "<AGE>! You have seen a lot."), (90, "<AGE>? I don't believe you.") })
        {
            var said = Said(Play.Scene(11).Do("wait 1", "type " + age, "tap Enter", "wait 3"));
            Assert.Equal(answer.Replace("<AGE>", "<color=#ff0000ff>" + age + "</color>"), said[said.IndexOf("I see...") + 1]);
        }

        // An empty answer counts as 0, gets the disbelief line and has no extra grown-up line.
        var empty = Said(Play.Scene(11).Do("wait 1", "tap Enter", "wait 3"));
        Assert.Equal(new[] { "I see...", "<color=#ff0000ff>0</color>? I don't believe you.", "Anyways..", "What about your gender?" }, empty);

        var game = Play.Scene(11);
        // Tapping Male twice confirms a man, so allowing the camera is answered with "Smile,
        // sir!".
        game.Do("wait 1", "type 30", "tap Enter", "wait 3", "tap Male", "tap Male", "wait 3");
        Assert.Contains("Smile, sir!", Said(game.Do("tap Allow", "wait 3")));
    }
}
