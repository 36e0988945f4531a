using System.Linq;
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
    public void CopyingWordsAgainstTheClockGivesTheWordsPerMinute()
    {
        var game = Play.Scene(8);
        var started = game.Run("tap Start");
        Assert.Contains("sound BGM Player: Typing Theme", started);
        Assert.Contains("anim Mogu: Copy", started);

        string word = Display(game).Groups[3].Value;
        game.Run("type " + word[0]);
        Assert.Equal(word[0].ToString(), Display(game).Groups[2].Value);
        string wrong = word[1] == 'q' ? "z" : "q";
        Assert.Contains("sound Sound Clips Player: Mistake", game.Run("type " + wrong));
        string before = game.Find("Display Text").GetComponent<Text>().text;
        game.Run("type  ");
        Assert.Equal(before, game.Find("Display Text").GetComponent<Text>().text);
        Assert.True(game.Find("Time Bar").transform.localScale.x < 1);

        int correct = 1;
        bool cleared = false;
        game.Run("type " + word.Substring(1) + " ");
        correct += word.Length - 1;
        var ended = game.Changes();
        while (!game.Find("End Panel").activeSelf)
        {
            var current = Display(game);
            cleared |= correct > word.Length && current.Groups[1].Value == "";
            ended = game.Run("type " + current.Groups[3].Value + " ");
            correct += current.Groups[3].Value.Length;
        }

        Assert.True(cleared);
        int wpm = PlayerPrefs.GetInt("WPM");
        Assert.InRange(wpm, (correct - 12) / 5, correct / 5);
        Assert.Equal("Your WPM is: \n" + wpm, game.Find("Result Text").GetComponent<Text>().text);
        int medal = HighScoresManager.Instance.WPMMedalObtained(wpm);
        Assert.Equal(HighScoresManager.Instance.GetWPMMedalFeedbackText(medal), game.Find("Medal Feedback").GetComponent<Text>().text);
        Assert.Equal(medal >= 0, game.Find("Medal").GetComponent<Image>().enabled);
        Assert.Contains("sound BGM Player: Menu Theme", ended);
    }
}
