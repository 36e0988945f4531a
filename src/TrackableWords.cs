using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//A helper class with references to the required callbacks and added data
public class WordToTrack
{
    private ITrackableWord callbackScript;
    private string word;

    private string typedColor;
    private string normalColor;

    private int wordLength;
    private int currentIndex = 0;

    //To avoid not instantiating WordToTrack correctly
    public WordToTrack()
    {
        // Throws so that only the full constructor can produce a usable instance.
        throw new UnityException("Please use the overloaded constructor.");
    }

    //Constructor
    public WordToTrack(ITrackableWord _theCallbackScript, string _theWord, Color _typedTextColor, Color _normalTextColor)
    {
        callbackScript = _theCallbackScript;
        word = _theWord;
        AssignTypedColor(_typedTextColor);
        AssignNormalColor(_normalTextColor);
        // Fixed at construction; currentIndex runs from 0 to wordLength, and reaching wordLength
        // means complete.
        wordLength = word.Length;
        currentIndex = 0;
    }

    public string GetWord()
    {
        return this.word;
    }

    //checkLetter is called by the TrackableWord manager when the alphabetical key presses are correct
    //checkLetter simply checks if the given key is equal to the one in the word, and calls any callback scripts
    //associated with this word if so, or calls the OnWrongLetter method if it isn't.
    public void checkLetter(string key)
    {
        // This throws once the word is complete, so a finished word must be removed before the
        // next key arrives. The comparison below is case-sensitive.
        string next = nextLetterNeeded();
        //True
        if (key == next)
        {
            Progress();
        }
        else
        {
            callbackScript.OnWrongLetter();
        }
    }

    public void Progress()
    {
        // Marked current before the callback so the callback can read it.
        TypableWords.Instance.current = this;

        // Incremented first so the last letter reports completion. Example: for "cat", the third
        // correct key makes currentIndex 3 and passes true.
        this.currentIndex++;

        //Just to wanr about implementation.
        if (this.callbackScript == null)
            throw new UnityException("Assign callbackScript for WordToTrack please");
        //Set current. When OnCorrectLetter is false, it is already set. When OnCorrectLetter is true, RemoveWord is supposed to be called.
        callbackScript.OnCorrectLetter(currentIndex == wordLength); //Supply completion bool

        if (currentIndex == wordLength)
        {
            TypableWords.Instance.current = null;
        }
    }

    //Store a typedColor, used in getRichTextWord and also responsible for the text being highlighted when typed.
    public void AssignTypedColor(Color32 color)
    {
        // Each 0-255 channel becomes two hex digits, giving #RRGGBBAA for rich text. Example:
        // (255,0,0,255) gives "#FF0000FF".
        typedColor = "#" + color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
    }

    //used in getRichTextWord, similar to TypedColor but this time when input not used
    public void AssignNormalColor(Color32 color)
    {
        normalColor = "#" + color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
    }

    //Used by the callback script to generate controls that display how the text is to be typed
    public string nextLetterNeeded()
    {
        if(currentIndex > wordLength-1)
        {
            throw new UnityException("Make sure ITrackableWord OnCorrectLetter(true) calls TypableWords.Instance.RemoveWord(_the completed word_)");
        }
        return this.word[currentIndex].ToString();
    }

    //Used to get a rich-text string of the word, with typed and not typed sections colored using AssignTypedColor and AssignNormalColor
    public string getRichTextWord(bool completed=false)
    {
        if(completed)
        {
            return "<color=" + this.typedColor + ">" + this.word + "</color>";
        }
        // Split at currentIndex. Example: "cat" at index 1 shows "c" in typedColor and "at" in
        // normalColor.
        return "<color=" + this.typedColor + ">" + this.word.Substring(0, currentIndex) + "</color><color=" + this.normalColor + ">" + this.word.Substring(currentIndex) + "</color>";
    }

    //Returns the part of the word not yet typed, optionally limited to the given length
    public string getRemainingWord(int length=-1)
    {
        // A length of 0 or less means the whole remainder; otherwise it is clamped to the
        // characters left. Example: "cat" at index 1 with length 5 gives "at".
        return (length <= 0 ?
            this.word.Substring(currentIndex) :
            this.word.Substring(currentIndex, Mathf.Min(this.word.Length - currentIndex, length)));
    }

    // Reset the object to it's default constructed state
    public void Reset()
    {
        // OnWrongLetter is called so the callback can redraw the rewound word.
        currentIndex = 0;
        callbackScript.OnWrongLetter();
    }
}

//This one keepts track of the keyboard key presses for a currently selected word
//Only supports one outstanding highlighted word per time, like other classes assume
public class TypableWords : MonoBehaviour
{
    //A list of all words that have been encountered by this object, and from which words are removed upon successful typing
    private List<WordToTrack> wordsList;
    //Where the current keys are stored from
    private Keyboard keyboardInstance;
    public WordToTrack current;

    //Singleton pattern
    static public TypableWords Instance;
    void Awake()
    {
        // The first instance persists across scenes; later duplicates are destroyed at once.
        if (TypableWords.Instance != null)
        {
            GameObject.DestroyImmediate(this.gameObject);
            return;
        }
        TypableWords.Instance = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    //Use the RemoveCurrent method when we want to delete a word from the screen
    public void RemoveCurrent()
    {
        if (this.current == null)
            return;
        // This rewinds the word's progress but leaves it in wordsList.
        this.current.Reset();
        this.current = null;
    }

    //Adds an event so the keyboardInstance will call RetrieveLetterPressed when a key is pressed
    //It also creates the local reference to the keyboardInstance.
    void Start()
    {
        this.keyboardInstance = Keyboard.Instance;
        if (this.keyboardInstance == null)
            throw new UnityException("No Keyboard script component in the scene!");

        // Keyboard.Instance must already exist when Start runs.
        this.keyboardInstance.onKeyUpDelegate += RetrieveLetterPressed;
        this.wordsList = new List<WordToTrack>();

        //Hook an event to clear wordslist when loading a new scene to prevent array out of bounds
        SceneManager.activeSceneChanged += this.OnSceneChanged;
    }

    //Called when the scene changes
    void OnSceneChanged(Scene previous, Scene curent)
    {
        // Every scene change empties the list, so words never carry over between scenes.
        this.Reset();
    }

    //returns to default state (empty word list)
    public void Reset()
    {
        this.wordsList.Clear();
    }

    //Deletes a word from the wordsList, used when a word is successfully typed.
    public void RemoveWord(WordToTrack word)
    {
        if (word == this.current)
            this.current = null;
        wordsList.Remove(word);
    }

    //Used to register a new word with us
    public void AddWordToList(WordToTrack word)
    {
        wordsList.Add(word);
    }

    //Callback function linked to Keyboards's OnKeyUp event
    void RetrieveLetterPressed(string key)
    {
        if (wordsList.Count > 0)
        {
            // Only the first registered word receives keys; the others wait until it is removed.
            wordsList[0].checkLetter(key);
        }
    }
}
