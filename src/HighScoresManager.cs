/*
 * Holds the medal thresholds for three minigames in a single instance that survives scene loads.
 * Fishing scores are times, where lower is better; harvest and WPM scores are counts, where higher
 * is better. Each *MedalObtained method turns a score into a medal index: -1 for none, 0 for
 * bronze, 1 for silver, 2 for gold. The matching feedback method takes that index and describes
 * the next tier up. Harvest feedback works out the remaining count from the "totalHarvest" value
 * in PlayerPrefs rather than from a passed score.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoresManager : MonoBehaviour
{
    [Header("Fishing High Score Parameters")]
    public float fishingBronzeMedalScore;
    public float fishingSilverMedalScore;
    public float fishingGoldMedalScore;

    [Header("Harvest Score Parameters")]
    public int harvestBronzeMedalNeeded;
    public int harvestSilverMedalNeeded;
    public int harvestGoldMedalNeeded;

    [Header("WPM Score Parameters")]
    public int WPMBronzeMedalNeeded;
    public int WPMSilverMedalNeeded;
    public int WPMGoldMedalNeeded;

    public static HighScoresManager Instance;


    private void Awake()
    {
        // First we check if there are any other instances conflicting
        if (Instance != null)
        {
            // If that is the case, we destroy this duplicate instance
            DestroyImmediate(gameObject);
            // Returning here stops the duplicate from overwriting Instance or being marked to
            // persist.
            return;
        }

        // Here we save our singleton instance
        Instance = this;

        // Furthermore we make sure that we don't destroy between scenes
        DontDestroyOnLoad(gameObject);


    }

    /// <summary>
    /// The bronze time is the slowest catch that still earns any medal.
    /// </summary>
    public float minimumFishingScore()
    {
        return (fishingBronzeMedalScore);
    }

    public string GetFishingMedalFeedbackText(int index)
    {
        // Each branch names the threshold for the medal one above the given index, so -1 (no medal
        // yet) points the player at bronze.
        if (index == -1)
        {
            return ("Catch a fish in " + fishingBronzeMedalScore.ToString("F2") + "s to earn a bronze medal!");
        }

        if (index == 0)
        {
            return ("Catch a fish in " + fishingSilverMedalScore.ToString("F2") + "s to earn a silver medal!");
        }

        if (index == 1)
        {
            return ("Catch a fish in " + fishingGoldMedalScore.ToString("F2") + "s to earn a gold medal!");
        }

        if (index == 2)
        {
            return ("Congratulations!");
        }

        return (string.Empty);
    }

    public int fishingMedalObtained(float score)
    {
        // Gold is checked first so a time that meets several thresholds gets the best medal. With
        // gold 10, silver 20 and bronze 30, a time of 15 fails the gold check, passes silver and
        // returns 1.
        if (score <= (fishingGoldMedalScore))
        {
            return (2);
        }
        else if (score <= (fishingSilverMedalScore))
        {
            return (1);
        }
        else if (score <= (fishingBronzeMedalScore))
        {
            return (0);
        }

        return (-1);
    }

    public int harvestMedalObtained(int score)
    {
        // A score equal to a threshold earns that medal: with a silver threshold of 20, a score of
        // 20 earns silver.
        if (score >= (harvestGoldMedalNeeded))
        {
            return (2);
        }
        else if (score >= (harvestSilverMedalNeeded))
        {
            return (1);
        }
        else if (score >= (harvestBronzeMedalNeeded))
        {
            return (0);
        }


        return (-1);
    }

    public string GetHarvestMedalFeedbackText(int index)
    {
        if (index == -1)
        {
            // The remaining count is the threshold minus the stored total, which defaults to 0
            // when unset. With a bronze threshold of 10 and a stored total of 4, the text reads
            // "Harvest 6 more fruits".
            return ("Harvest " + ((harvestBronzeMedalNeeded - PlayerPrefs.GetInt("totalHarvest", 0)).ToString()) + " more fruits to earn a bronze medal!");
        }

        if (index == 0)
        {
            return ("Harvest " + ((harvestSilverMedalNeeded - PlayerPrefs.GetInt("totalHarvest", 0)).ToString()) + " more fruits to earn a silver medal!");
        }

        if (index == 1)
        {
            return ("Harvest " + ((harvestGoldMedalNeeded - PlayerPrefs.GetInt("totalHarvest", 0)).ToString()) + " more fruits to earn a gold medal!");
        }

        if (index == 2)
        {
            return ("You're fat fat!");
        }

        return (string.Empty);
    }

    public int WPMMedalObtained(int score)
    {
        // Same top-down order as harvest; a score equal to a threshold earns that medal.
        if (score >= (WPMGoldMedalNeeded))
        {
            return (2);
        }
        else if (score >= (WPMSilverMedalNeeded))
        {
            return (1);
        }
        else if (score >= (WPMBronzeMedalNeeded))
        {
            return (0);
        }


        return (-1);
    }

    public string GetWPMMedalFeedbackText(int index)
    {
        if (index == -1)
        {
            // This shows the threshold itself, which is the score that earns the medal.
            return ("Get " + (WPMBronzeMedalNeeded).ToString() + " WPM to earn a bronze medal!");
        }

        if (index == 0)
        {
            return ("Get " + (WPMSilverMedalNeeded).ToString() + " WPM to earn a silver medal!");
        }

        if (index == 1)
        {
            return ("Get " + ( WPMGoldMedalNeeded).ToString() + " WPM to earn a gold medal!");
        }

        if (index == 2)
        {
            return ("You're lightning!");
        }

        return (string.Empty);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
        }
    }
}
