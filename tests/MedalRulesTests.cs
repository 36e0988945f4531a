/*
 * Checks the HighScoresManager medal rules at their boundaries, where -1 means no medal, 0 bronze,
 * 1 silver and 2 gold. It also checks the feedback text that names the next target. Scores loads
 * scene 0 so that the manager's Instance exists.
 */
using UnityEngine;
using Xunit;

public class MedalRulesTests
{
    static HighScoresManager Scores()
    {
        Play.Scene(0);
        return HighScoresManager.Instance;
    }

    /// <summary>
    /// Lower fishing times are better: 30.01 s earns nothing, 30 s bronze, 20 s silver and 9.99 s
    /// gold.
    /// </summary>
    [Theory]
    [InlineData(30.01f, -1, "Catch a fish in 30.00s to earn a bronze medal!")]
    [InlineData(30f, 0, "Catch a fish in 20.00s to earn a silver medal!")]
    [InlineData(20f, 1, "Catch a fish in 10.00s to earn a gold medal!")]
    [InlineData(9.99f, 2, "Congratulations!")]
    public void FishingTimesAtOrUnderALimitEarnItsMedal(float time, int medal, string feedback)
    {
        var scores = Scores();
        Assert.Equal(medal, scores.fishingMedalObtained(time));
        Assert.Equal(feedback, scores.GetFishingMedalFeedbackText(medal));
    }

    [Theory]
    [InlineData(4, -1, "Harvest 1 more fruits to earn a bronze medal!")]
    [InlineData(5, 0, "Harvest 15 more fruits to earn a silver medal!")]
    [InlineData(20, 1, "Harvest 30 more fruits to earn a gold medal!")]
    [InlineData(50, 2, "You're fat fat!")]
    public void HarvestTotalsAtOrPastAThresholdEarnItsMedal(int total, int medal, string feedback)
    {
        var scores = Scores();
        // The feedback call takes only the medal, so the remaining count comes from the saved
        // total: 4 gives 5 - 4 = 1.
        PlayerPrefs.SetInt("totalHarvest", total);
        Assert.Equal(medal, scores.harvestMedalObtained(total));
        Assert.Equal(feedback, scores.GetHarvestMedalFeedbackText(medal));
    }

    /// <summary>
    /// The WPM thresholds are 30, 50 and 70.
    /// </summary>
    [Theory]
    [InlineData(29, -1, "Get 30 WPM to earn a bronze medal!")]
    [InlineData(30, 0, "Get 50 WPM to earn a silver medal!")]
    [InlineData(50, 1, "Get 70 WPM to earn a gold medal!")]
    [InlineData(71, 2, "You're lightning!")]
    public void WordsPerMinuteAtOrPastAThresholdEarnItsMedal(int wpm, int medal, string feedback)
    {
        var scores = Scores();
        Assert.Equal(medal, scores.WPMMedalObtained(wpm));
        Assert.Equal(feedback, scores.GetWPMMedalFeedbackText(medal));
    }
}
