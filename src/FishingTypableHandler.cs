using UnityEngine;
using UnityEngine.UI;

// generic typablehandler
public class FishingTypableHandler : MonoBehaviour, ITrackableWord
{
    //use text to get typed stuff and show it
    [Header("Trackable Parameters")]
    [SerializeField] private Text typeText;
    //color of text typed
    public Color typedWordColor;
    //color of text untyped
    public Color untypedWordColor;

    private WordToTrack fishingTrackableWord;

    //instance of typablewords
    private TypableWords typableWordsInstance;

    //feedback script and Command Particles Script
    [Header("Feedback Parameters")]
    public FishingSoundPlayer fishSoundPlayer;
    public FishingEvent fishingEvent;
    public MatchSize matchSize;

    string charGenerator;
    // Start is called before the first frame update
    void Start()
    {
        //get instance of typablewords
        typableWordsInstance = TypableWords.Instance;
        if (typableWordsInstance == null)
        {
            throw new UnityException("No TypableWords instance");
        }

        //define words
        charGenerator = "abcdefghijklmnopqrstuvwxyz";
        // Each target is a single random lowercase letter. The integer Random.Range excludes the
        // upper bound, so every index falls inside the string.
        fishingTrackableWord = new WordToTrack(this, charGenerator[UnityEngine.Random.Range(0, charGenerator.Length)].ToString(), typedWordColor, untypedWordColor);
    }

    /// <summary>
    /// Relies on Start having created the word. It is called again after each completed letter to
    /// register the next one.
    /// </summary>
    public void Initiate()
    {
        //set the text after the trackablehandle was defined
        typeText.text = fishingTrackableWord.getRichTextWord(false);
        typableWordsInstance.AddWordToList(fishingTrackableWord);
        matchSize.MatchSizeOnce();
    }

    //do stuff when you get some right
    public void OnCorrectLetter(bool complete)
    {

        //get the rich text
        typeText.text = fishingTrackableWord.getRichTextWord(complete);

        //if complete, remove it from the list and advance the fishing progress
        if (complete)
        {
            fishSoundPlayer.PlaySplashSound();
            typableWordsInstance.RemoveWord(fishingTrackableWord);
            // Progress returns false after the last required letter, so no new letter is
            // registered and typing ends.
            if(fishingEvent.Progress()) // if more to go
            {
                fishingTrackableWord = new WordToTrack(this, charGenerator[UnityEngine.Random.Range(0, charGenerator.Length)].ToString(), typedWordColor, untypedWordColor);
                Initiate();
            }
        }
    }

    //handle wrong typings
    public void OnWrongLetter()
    {
        // Durability is only lost in hard mode, but the mistake sound plays in both modes.
        fishingEvent.Wrong();
        fishSoundPlayer.PlayMistakeSound();
    }
}
