/*
 * Fills the stats screen from saved PlayerPrefs scores. For each of fishing, harvest and WPM whose
 * key exists, it asks HighScoresManager for a medal index, shows that sprite from medals or hides
 * the image on -1, and writes the score. Sections with no saved key keep their scene setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsShower : MonoBehaviour
{

	[Header("Medal Parametrs")]
	public Sprite[] medals;
	[Header("Fishing Parameters")]
	public Image fishingMedalShower;
	public Text fishingHighscoreText;
	[Header("Harvesting Parameters")]
	public Image harvestMedalShower;
	public Text harvestHighscoreText;
	[Header("WPM Parameters")]
	public Image WPMMedalShower;
	public Text WPMHighscoreText;

	// Use this for initialization
	void Start () {

		if(PlayerPrefs.HasKey("fishingscore"))
		{
			int fishingMedal = HighScoresManager.Instance.fishingMedalObtained(PlayerPrefs.GetFloat("fishingscore"));
			if(fishingMedal == -1)
				fishingMedalShower.enabled = false;
			else
			{
				fishingMedalShower.enabled = true;
				fishingMedalShower.sprite = medals[fishingMedal];
			}

			// The fishing score is stored as a float and shown with two decimals, so 12.5 appears
			// as "12.50"; harvest and WPM are stored as ints.
			fishingHighscoreText.text = PlayerPrefs.GetFloat("fishingscore").ToString("F2");
		}

		if(PlayerPrefs.HasKey("totalHarvest"))
		{
			int harvestMedal = HighScoresManager.Instance.harvestMedalObtained(PlayerPrefs.GetInt("totalHarvest"));
			if(harvestMedal == -1)
				harvestMedalShower.enabled = false;
			else
			{
				harvestMedalShower.enabled = true;
				harvestMedalShower.sprite = medals[harvestMedal];
			}

			harvestHighscoreText.text = PlayerPrefs.GetInt("totalHarvest").ToString();
		}

		if(PlayerPrefs.HasKey("WPM"))
		{
			int WPMMedal = HighScoresManager.Instance.WPMMedalObtained(PlayerPrefs.GetInt("WPM"));
			if(WPMMedal == -1)
				WPMMedalShower.enabled = false;
			else
			{
				WPMMedalShower.enabled = true;
				WPMMedalShower.sprite = medals[WPMMedal];
			}

			WPMHighscoreText.text = PlayerPrefs.GetInt("WPM").ToString();
		}

	}
	
}
