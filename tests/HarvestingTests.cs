/*
 * Plays the harvesting scene (5) by typing the word of the first fully visible fly every half
 * second. It checks the difficulty cycle, the harvest that ends a round, the stock cap and the
 * loss when flies reach the fence. Flies are found through HarvestManager.Instance.spawnedEnemies,
 * and Untyped reads the rest of a fly's word from its label.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HarvestingTests
{
    static string Untyped(FlyLogic fly) => Regex.Match(fly.GetComponentInChildren<Text>().text, "<color=[^>]*>([^<]*)</color>$").Groups[1].Value;

    [Fact]
    public void TypingTheFliesWordsKeepsTheCropUntilItIsHarvested()
    {
        var game = Play.Scene(5);
        // Difficulty cycles through Hard and Extreme and back to Babana, and Extreme is saved as
        // 2.
        Assert.Contains("text Begin Text: Tap to begin!\\nAppie - Hard", game.Do("tap Difficulty"));
        Assert.Contains("text Begin Text: Tap to begin!\\nAvocagu - Extreme", game.Do("tap Difficulty"));
        Assert.Equal(2, PlayerPrefs.GetInt("harvestDifficulty"));
        Assert.Contains("image Harvest Bag: Babana", game.Do("tap Difficulty"));

        var seen = game.Do("tap Start");
        // Every fly's word must come from the word list in the Resources folder next to the test
        // binary.
        string[] words = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "shortEnglishWords.txt")).Split('\n');
        int squashed = 0;
        // At most 32 half-second steps (16 s), ending early once the Win Panel appears.
        for (int i = 0; i < 32 && !game.Find("Win Panel").activeSelf; i++)
        {
            seen.AddRange(game.Do("wait 0.5"));
            // Flies below full alpha are skipped.
            var fly = HarvestManager.Instance.spawnedEnemies.FirstOrDefault(f => f.isActiveAndEnabled && f.canvasgroup.alpha == 1);
            if (fly == null) continue;
            Assert.Contains(Untyped(fly), words);
            Assert.InRange(fly.transform.position.x, -150, 150);
            var typed = game.Do("type " + Untyped(fly));
            Assert.Contains("sound Sound Clips Player: Fly Squashed", typed);
            squashed++;
        }

        Assert.True(squashed > 0);
        // When every fly is typed, digging repeats and the fence is never hit.
        Assert.True(seen.Count(l => l == "sound Sound Clips Player: Dig") > 10);
        Assert.DoesNotContain("sound Sound Clips Player: Fence Hit", seen);
        Assert.Equal(1f, game.Find("Progress Bar").GetComponent<Image>().fillAmount);
        int obtained = int.Parse(game.Find("Obtained Text").GetComponent<Text>().text);
        Assert.InRange(obtained, 1, 3);
        Assert.Equal(obtained, PlayerPrefs.GetInt("BabanaAmount"));
        Assert.Equal(obtained, PlayerPrefs.GetInt("totalHarvest"));
        // Bronze needs 5 fruits, so 2 obtained reads "Harvest 3 more fruits".
        Assert.Equal("Harvest " + (5 - obtained) + " more fruits to earn a bronze medal!", game.Find("Medal Feedback").GetComponent<Text>().text);

        game.Do("tap Win Leave", "wait 0.2", "tap Back", "wait 0.2");
        Assert.Equal(obtained.ToString(), game.Find("Babana Count").GetComponent<Text>().text);
    }

    [Fact]
    public void TheStockStopsAt99AndEnoughFruitShowsTheMedal()
    {
        var game = Play.Scene(5, () =>
        {
            PlayerPrefs.SetInt("BabanaAmount", 99);
            // A stock of 99 tests the cap; totalHarvest 18 plus 1 to 3 gives 19 to 21, which is
            // bronze below 20 and silver from 20.
            PlayerPrefs.SetInt("totalHarvest", 18);
        });
        game.Do("tap Start");
        for (int i = 0; i < 32 && !game.Find("Win Panel").activeSelf; i++)
        {
            game.Do("wait 0.5");
            foreach (var fly in HarvestManager.Instance.spawnedEnemies.Where(f => f.isActiveAndEnabled && f.canvasgroup.alpha == 1).Take(1))
                game.Do("type " + Untyped(fly));
        }

        Assert.Equal(99, PlayerPrefs.GetInt("BabanaAmount"));
        Assert.Contains(game.Find("Medal").GetComponent<Image>().sprite.name, new[] { "bronze medal", "silver medal" });
    }

    [Fact]
    public void FliesAtTheFenceDrainTheHealthUntilThePetRunsAway()
    {
        var game = Play.Scene(5);

        // Nothing is typed for 14 s, so flies keep reaching the fence.
        var seen = game.Do("tap Start", "wait 14");
        Assert.True(seen.Count(l => l == "sound Sound Clips Player: Fence Hit") >= 10);
        Assert.Contains("sound Sound Clips Player: Sad Trombone", seen);
        Assert.Contains("anim Mogu: Run", seen);
        // As the pet runs away, its holder ends up as the last child of Main.
        Assert.Equal("Mogu Holder", game.Find("Main").transform.GetChild(game.Find("Main").transform.childCount - 1).gameObject.name);
        Assert.Equal(new Color(1, 0, 0).ToString(), game.Find("Health Bar").GetComponent<Image>().color.ToString());

        var after = game.Do("wait 2");
        Assert.True(after.Shows("Lose Panel"));
        // A loss empties spawnedEnemies and never shows the Win Panel.
        Assert.True(HarvestManager.Instance.spawnedEnemies.Count == 0);
        Assert.False(game.Find("Win Panel").activeSelf);
    }
}
