/*
 * Plays the one-minute copying game in scene 8 by reading the display line and typing exactly what
 * it asks for, then checks the end screen and its medal. Display splits the line into the finished
 * words, the typed part of the current word and its untyped rest.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CopyingTests
{
    /// <summary>The finished words of the line, and the typed and untyped parts of the current word.</summary>
    static Match Display(Game game) =>
        Regex.Match(game.Find("Display Text").GetComponent<Text>().text, "^<color=#808080FF>([^<]*)</color><color=#FFCC00FF>([^<]*)</color><color=#FFFFFFFF>([^<]*)</color>");

    [Fact]
    public void CopyingWordsForAMinuteGivesTheWordsPerMinuteAndItsMedal()
    {
        var game = Play.Scene(8);
        var started = game.Do("tap Start");
        float start = Time.time;
        Assert.Contains("sound BGM Player: Typing Theme", started);
        Assert.Contains("anim Mogu: Copy", started);

        string word = Display(game).Groups[3].Value;
        // The wrong key is z when the word starts with q and q otherwise, so it never matches.
        Assert.Contains("sound Sound Clips Player: Mistake", game.Do("type " + (word[0] == 'q' ? "z" : "q")));
        string before = game.Find("Display Text").GetComponent<Text>().text;
        // A space typed before any letter of the word leaves the display unchanged.
        game.Do("type  ");
        Assert.Equal(before, game.Find("Display Text").GetComponent<Text>().text);
        game.Do("type " + word[0]);
        Assert.Equal(word[0].ToString(), Display(game).Groups[2].Value);

        int correct = 1;
        bool cleared = false;
        game.Do("type " + word.Substring(1) + " ");
        correct += word.Length - 1;
        // Spaces are not counted in correct, and typing stops at 150 characters or after 100
        // words.
        for (int i = 0; i < 100 && correct < 150; i++)
        {
            var current = Display(game);
            // An empty finished-words group after the first word means a new line was shown.
            cleared |= correct > word.Length && current.Groups[1].Value == "";
            game.Do("type " + current.Groups[3].Value + " ");
            correct += current.Groups[3].Value.Length;
        }
        Assert.True(cleared);
        Assert.True(game.Find("Time Bar").transform.localScale.x < 1);

        // Waits until 59.5 s after Start, just short of the minute, so one more second ends the
        // game.
        game.Do("wait " + (59.5f - (Time.time - start)).ToString(CultureInfo.InvariantCulture));
        Assert.False(game.Find("End Panel").activeSelf);
        var ended = game.Do("wait 1");
        Assert.True(ended.Shows("End Panel"));
        Assert.Contains("sound BGM Player: Menu Theme", ended);
        // WPM is correct / 5 with integer division; the loop stops just past 150 characters, which
        // gives about 30 and so bronze.
        Assert.Equal("Your WPM is: \n" + correct / 5, game.Find("Result Text").GetComponent<Text>().text);
        Assert.Equal("bronze medal", game.Find("Medal").GetComponent<Image>().sprite.name);
        Assert.Equal("Get 50 WPM to earn a silver medal!", game.Find("Medal Feedback").GetComponent<Text>().text);
    }
}
