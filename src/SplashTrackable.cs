/*
 * Shows the splash prompt asking the player to type "start", registers that word with the shared
 * TypableWords list and redraws the prompt as letters arrive through the ITrackableWord callbacks.
 * Initiate needs Start to have run first, since it uses the word and the TypableWords instance set
 * up there. A completed word is removed and the menu scene loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashTrackable : MonoBehaviour, ITrackableWord
{

    [SerializeField]
    private Text splashText;

    private string splashBeginningText;

    private string splashEndingText;

    public Color typedWordColor;

    public Color untypedWordColor;

    private WordToTrack splashTrackableWord;

    private TypableWords typableWordsInstance;

    private void Awake()
    {
        splashBeginningText = "Welcome!\ntype ";
        splashEndingText = " to begin";
    }

    // Start is called before the first frame update
    void Start()
    {
        typableWordsInstance = TypableWords.Instance;
        if (typableWordsInstance == null)
        {
            throw new UnityException("No TypableWords instance");
        }
        splashTrackableWord = new WordToTrack(this, "start", typedWordColor, untypedWordColor);

        // Kept hidden until Initiate fills in the text and shows it.
        splashText.gameObject.SetActive(false);
    }

    public void Initiate()
    {
        splashText.text = splashBeginningText + splashTrackableWord.getRichTextWord(false) + splashEndingText;
        typableWordsInstance.AddWordToList(splashTrackableWord);
        splashText.gameObject.SetActive(true);
    }

    #region Trackable Word methods

    public void OnCorrectLetter(bool complete)
    {
        Debug.Log("OnCorrectLetter called for SplashTrackable");

        this.splashText.text = splashBeginningText + splashTrackableWord.getRichTextWord(complete) + splashEndingText;

        if (complete)
        {
            // Taken off the shared list before the menu scene is requested, while this object
            // still exists.
            typableWordsInstance.RemoveWord(splashTrackableWord);

            LoadMenuScene();
        }
    }

    public void LoadMenuScene()
    {
        MySceneManager.Instance.LoadScene((int)MySceneManager.Scenes.Menu);
    }

    public void OnWrongLetter()
    {
        Debug.Log("OnWrongLetter called for SplashTrackable");
    }

    #endregion

}
