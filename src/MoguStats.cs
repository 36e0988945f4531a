using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Stores and manipulates the hunger and happiness values of Mogu, along with the states of those values
/// </summary>
public class MoguStats : MonoBehaviour
{
    #region Structs
    /// <summary>
    /// One mood name and its threshold; the lists are expected in ascending value order.
    /// </summary>
    [Serializable]
    public struct NameValuePair
    {
        public string name;
        public int value;
    }
    #endregion

    #region Hunger Parameters
    [Header("Hunger Parameters")]
    // Stores the states of hunger and its thresholds
    [SerializeField]
    private List<NameValuePair> hungerStates = null;
    // Current value of hunger
    [SerializeField]
    private int hungerValue;
    // Maximum hunger value, prevents overflow
    [SerializeField]
    private int maxHungerValue;
    #endregion

    #region Happiness Fields
    [Header("Happiness Parameters")]
    // Stores the states of happiness and its thresholds
    [SerializeField]
    private List<NameValuePair> happinessStates = null;
    // Current value of Happiness
    [SerializeField]
    private int happinessValue;
    // Maximum happiness value, prevents overflow
    [SerializeField]
    private int maxHappinessValue;
    #endregion

    public static MoguStats Instance;

    void Awake()
    {
        // Only the first instance survives scene loads; duplicates from reloaded scenes destroy
        // themselves before Start runs.
        if(Instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        Instance = this;

        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // Both values default to 50 on first run and are saved on every change.
        hungerValue = PlayerPrefs.GetInt("hungerValue", 50);
        happinessValue = PlayerPrefs.GetInt("happinessValue", 50);
    }

    /// <summary>
    /// Checks if Mogu is too hungry and won't accept custom skins
    /// </summary>
    /// <returns>Whether hunger is below the lowest hunger threshold</returns>
    public bool IsTooHungry()
    {
        // Throws if hungerStates is empty, as does IsStuffed.
        return hungerValue < hungerStates[0].value;
    }

    public bool IsStuffed()
    {
        return hungerValue >= hungerStates[hungerStates.Count - 1].value;
    }

    /// <summary>
    /// Tells Mogu to lose weight
    /// </summary>
    /// <param name="value">A value that hunger will be decreased by, if it goes under 0, default to 0</param>
    public void UseFood(int value)
    {
        // Floors at zero; a negative value would instead raise hunger without the maxHungerValue
        // cap.
        hungerValue = Mathf.Max(0, hungerValue - value);
        PlayerPrefs.SetInt("hungerValue", hungerValue);
    }

    /// <summary>
    /// Feeds Mogu
    /// </summary>
    /// <param name="value">A value that hunger will be increased by, capped at the maximum hunger value</param>
    public void AddFood(int value)
    {
        // A negative value can take hunger below zero, since only the upper bound is applied.
        hungerValue = Mathf.Min(hungerValue + value, maxHungerValue);
        PlayerPrefs.SetInt("hungerValue", hungerValue);
    }

    /// <summary>
    /// Retrieves Mogu's hunger state
    /// </summary>
    /// <returns>The hunger state</returns>
    public string GetHungerState()
    {
        for (int i = 0; i < hungerStates.Count; i++)
        {
            // Picks the first state whose threshold is at or above the value; with thresholds 20,
            // 60, 100, hunger 30 gives the second name. Values above the last threshold fall
            // through to "???".
            if(hungerValue <= hungerStates[i].value)
            {
                return hungerStates[i].name;
            }
        }

        return "???";
    }

    /// <summary>
    /// Retrieves Mogu's emotional state
    /// </summary>
    /// <returns>The happiness/emotional state</returns>
    public string GetHappinessState()
    {
        // Searches from the highest threshold down so the largest threshold not above the value
        // wins; with thresholds 0, 40, 80, happiness 50 gives the second name. Values below the
        // first threshold give "???".
        for (int i = happinessStates.Count - 1; i >= 0; i--)
        {
            if (happinessValue >= happinessStates[i].value)
            {
                return happinessStates[i].name;
            }
        }

        return "???";
    }

    /// <summary>
    /// Increases or decreases the happiness of Mogu
    /// </summary>
    /// <param name="value">A value to change like emotions (positive affect is positive, negative affect is negative)</param>
    public void AffectHappiness(int value)
    {
        happinessValue = Mathf.Clamp(happinessValue + value, 0, maxHappinessValue);
        PlayerPrefs.SetInt("happinessValue", happinessValue);
    }
}
