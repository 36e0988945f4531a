/*
 * Plays the fishing scene (4): casting, typing the letters the bubble asks for, and winning or
 * losing in normal and hard mode. Each test then checks the PlayerPrefs keys for difficulty,
 * hunger and the best time. Letter reads the asked letter from the bubble, and Wrong returns any
 * other letter so mistakes can be made on purpose.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FishingTests
{
    /// <summary>The letter the bubble asks for: the untyped part of its text.</summary>
    static string Letter(Game game) => Regex.Match(game.Find("Letter").GetComponent<Text>().text, "<color=[^>]*>([^<]*)</color>$").Groups[1].Value;

    /// <summary>
    /// Returns b only for a, so the result never equals the letter.
    /// </summary>
    static string Wrong(string letter) => letter == "a" ? "b" : "a";

    [Fact]
    public void TypingEachLetterShownCatchesTheFish()
    {
        var game = Play.Scene(4);
        Assert.False(game.Find("Hunger Panel").activeSelf);

        // The two seconds after Cast let the bubble appear before its letter is read.
        var started = game.Do("tap Cast", "wait 2");
        Assert.Contains("sound BGM Player: Fishing Theme", started);
        Assert.True(started.Shows("Durability"));
        // Normal mode needs three correct letters, and each one logs a splash.
        for (int i = 0; i < 3; i++)
        {
            var typed = game.Do("type " + Letter(game));
            Assert.Contains(typed, l => l.StartsWith("sound Fishing Sounds: Splash"));
        }
        var won = game.Do("wait 3");

        Assert.True(won.Shows("Win Panel"));
        Assert.Matches(@"^text Win Text: You caught a fish in\\n\d+\.\d\ds!$", won.Single(l => l.StartsWith("text Win Text")));
        // Hunger ends at 40, and a normal win stores no fishingscore.
        Assert.Equal(40, PlayerPrefs.GetInt("hungerValue"));
        Assert.False(PlayerPrefs.HasKey("fishingscore"));
    }

    [Fact]
    public void HardModeIsSavedCostsDurabilityOnMistakesAndCanBeLost()
    {
        var game = Play.Scene(4);

        var toggled = game.Do("tap Difficulty");
        Assert.True(toggled.Shows("Angry Fish Sign"));
        Assert.True(toggled.Hides("Small Fish Sign"));
        Assert.Contains("image Fish: angry fish", toggled);
        Assert.Equal("yes", PlayerPrefs.GetString("isFishingHard"));
        // Disabling and then enabling the Lake must not reset the saved hard mode.
        var lake = game.Find("Lake");
        lake.SetActive(false);
        lake.SetActive(true);
        Assert.Equal("yes", PlayerPrefs.GetString("isFishingHard"));
        Assert.Equal("Tap to cast!\nAngry Fish - Hard", game.Find("Difficulty Text").GetComponent<Text>().text);

        game.Do("tap Cast", "wait 2");
        // Four wrong letters in hard mode break the rod, and each one logs a mistake sound.
        var mistakes = game.Do(Enumerable.Repeat("type " + Wrong(Letter(game)), 4).ToArray());
        Assert.Equal(4, mistakes.Count(l => l == "sound Fishing Sounds: Mistake"));
        var lost = game.Do("wait 2");
        Assert.Contains("image Rod: broken rod", lost);
        Assert.Contains("sound Sound Clips Player: Sad Trombone", lost);
        // While the rod is broken, Back is disabled and the bubble is hidden; 1.5 s later the rod
        // is back and the Lose Panel is shown.
        Assert.False(game.Find("Back").GetComponent<Button>().enabled);
        Assert.True(lost.Hides("Letter Bubble"));
        var after = game.Do("wait 1.5");
        Assert.Contains("image Rod: rod", after);
        Assert.True(after.Shows("Lose Panel"));

        Assert.Contains("scene 3", game.Do("tap Lose Leave", "wait 0.2"));
        // A fresh load with the hard flag saved shows the hard text from the start.
        Assert.Equal("Tap to cast!\nAngry Fish - Hard", Play.Scene(4, () => PlayerPrefs.SetString("isFishingHard", "yes")).Find("Difficulty Text").GetComponent<Text>().text);
    }

    [Fact]
    public void AHardWinKeepsTheBestTimeAndShowsItsMedal()
    {
        var game = Play.Scene(4, () =>
        {
            PlayerPrefs.SetString("isFishingHard", "yes");
            // No real catch beats 0.05 s, so the saved best stays 0.05 and shows gold.
            PlayerPrefs.SetFloat("fishingscore", 0.05f);
        });

        game.Do("tap Cast", "wait 2");
        // Hard mode needs six letters instead of three.
        for (int i = 0; i < 6; i++) game.Do("type " + Letter(game));
        var won = game.Do("wait 3");

        Assert.Equal(0.05f, PlayerPrefs.GetFloat("fishingscore"));
        Assert.Contains("image Medal: gold medal", won);
        Assert.Contains("text Medal Feedback: Congratulations!", won);
    }

    [Fact]
    public void ATooHungryPetGetsTheHungerPanelOnEntry()
    {
        // The Map refuses a too hungry pet, so the lake is loaded from it the way the Map would.
        var game = Play.Scene(3, () => PlayerPrefs.SetInt("hungerValue", 10));
        MySceneManager.Instance.LoadScene(4);

        Assert.Contains("scene 4", game.Do("wait 0.2"));
        Assert.True(game.Find("Hunger Panel").activeSelf);
    }
}
