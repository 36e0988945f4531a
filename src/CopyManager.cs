/*
 * Runs a timed copy-typing round. It keeps a queue of randomly picked words, shows them as rich
 * text, and hands the front word to TypableWords for input matching. Start fills a text buffer to
 * at least numberOfCharacters characters, and StartGame measures how many words fit on the first
 * rendered line and starts the countdown. Each finished word leaves the queue for a tinted pending
 * prefix. The next Spacebar call refills the buffer and, once the whole top line is typed, drops
 * that prefix so the text scrolls. When time runs out, correct characters divided by five become
 * the saved score and pick a medal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CopyManager : MonoBehaviour, ITrackableWord
{

    private TypableWords typableWords;

    /// <summary>
    /// This is the minimum length the buffer is refilled to, so it sets how much upcoming text is
    /// laid out.
    /// </summary>
    [SerializeField]
    private int numberOfCharacters;
    /// <summary>
    /// Counts every correct keystroke in the round, and the end score divides it by five.
    /// </summary>
    private int charsTypedCorrectly;

    [Header("Medal Sprites")]
    [SerializeField]
    private Sprite[] Medals;
    [SerializeField]
    private Image Medal;

    [Header("Feedback Parameters")]
    [SerializeField]
    private Color typedWordColor;
    [SerializeField]
    private Color untypedWordColor;
    /// <summary>
    /// Written as an eight-digit RGBA hex tag, so its alpha also applies to the pending words.
    /// </summary>
    [SerializeField]
    private Color32 pendingDeleteColor;

    [Header("Timer Parameters")]
    [SerializeField]
    private float timeLimit;
    [SerializeField]
    private RectTransform timeLimitBar;
    /// <summary>
    /// Counts down from timeLimit each frame, and the round ends when it reaches zero or below.
    /// </summary>
    private float currentTime;

    [Header("Reference Parameters")]
    [SerializeField]
    private Text hiddenText;
    [SerializeField]
    private Text displayText;

    [Header("End Game Parameters")]
    public GameObject endPanel;
    public GameObject showTextObject;
    public GameObject gamePanel;
    public Text correctText;
    public Text medalFeedbackText;

    [Header("Animator Parametrs")]
    public Animator moguAnimator;
    public string moguCopyStateName;



    /// <summary>
    /// Finished words of the current top line, each followed by a space. They stay in front of the
    /// text so the line wrapping holds until the whole line is typed.
    /// </summary>
    string pendingDeleteWords;
    /// <summary>
    /// The number of words in pendingDeleteWords, compared with topLineWordsCount in Spacebar.
    /// </summary>
    int pendingWordsSize;
    /// <summary>
    /// The number of words on the first rendered line of hiddenText, never less than one.
    /// </summary>
    int topLineWordsCount;
    private string[] wordList;
    /// <summary>
    /// Set when a word is completed, and Spacebar does nothing while it is false.
    /// </summary>
    private bool nextWordPending;
    /// <summary>
    /// Upcoming words separated by spaces, each followed by one space. Its first word is the word
    /// now being typed.
    /// </summary>
    private string holderText;
    /// <summary>
    /// Holds the same words as holderText in the same order, and Peek gives the word being typed.
    /// </summary>
    private Queue<WordToTrack> trackables;


    [Header("Music Parameters")]
    public AudioClip wrongWordClip;
    public AudioClip startedMusic;
    public AudioClip normalMusic;
    public AudioClip endClip;

    // Use this for initialization
    void Start ()
    {
        typableWords = TypableWords.Instance;

        holderText = string.Empty;

        nextWordPending = false;

        pendingDeleteWords = string.Empty;
        pendingWordsSize = 0;

        // Picks are uniform over the entries, so a word that appears twice is twice as likely to
        // be chosen.
        wordList = new string[] { "the", "of", "and", "to", "a", "in", "is", "you", "are",
            "for", "that", "or", "it", "as", "be", "on", "your", "with", "can", "have", "this", "an", "by", "not", "but", "at", "from", "they", "more",
            "will", "if", "some", "there", "what", "about", "which", "when", "one", "their", "all", "also", "how", "many", "do", "has", "most", "people",
            "other", "time", "so", "was", "we", "these", "may", "like", "use", "into", "than", "up", "out", "who", "them", "make", "because", "such",
            "through", "get", "work", "even", "different", "its", "no", "our", "new", "film", "just", "just", "see", "used", "good", "water", "been",
            "need", "should", "very", "any", "history", "often", "way", "well", "art", "know", "were", "art", "know", "were", "then", "my", "first", "would",
            "money", "each", "over", "world", "information", "map", "find", "where", "much", "take", "much", "take", "two", "want", "important", "family",
            "those", "example", "while", "he", "look", "government", "before", "help", "between", "go", "own", "however", "business", "us", "great", "his",
            "being", "another", "health", "same", "study", "why", "few", "game", "might", "think", "free", "too", "had", "hi", "right", "still", "system",
            "after", "computer", "best", "must", "her", "life", "since", "could", "does", "now", "during", "learn", "around", "usually", "form", "meat",
            "air", "day", "place", "become", "number", "public", "read", "keep", "part", "start", "year", "every", "field", "large", "once", "available",
            "down", "give", "fish", "human", "both", "local", "sure", "something", "without", "come", "me", "back", "better", "general", "process", "she",
            "heat", "thanks", "specific", "enough", "long", "lot", "hand", "popular", "small", "though", "experience", "include", "job", "music", "person",
            "really", "thank", "altough", "book", "early", "reading", "end", "method", "never", "less", "play", "able", "data", "feel", "high", "off", "point",
            "type", "whether", "food", "understanding", "here", "home", "certain", "economy", "little", "theory", "tonight", "law", "put", "under", "value",
            "always", "body", "common", "market", "set", "bird", "guide", "provide", "change", "interest", "literature", "sometimes", "problem", "say", "next",
            "create", "simple", "software", "state", "together", "control", "knowledge", "power", "radio", "ability", "basic", "course", "economics", "hard",
            "add", "company", "known", "love", "past", "price", "size", "away", "big", "internet", "possible", "television", "three", "understand",
            "understand", "various", "yourself", "card", "difficulty", "including", "list", "mind", "particular", "real", "science", "trade", "consider",
            "either", "library", "library", "likely", "nature", "fact", "line", "product", "care", "group", "idea", "risk", "several", "someone", "temperature",
            "united", "word", "fat", "force", "key", "light", "simply", "today", "training", "until", "major", "name", "personal", "school", "top", "current",
            "generally", "historical", "investment", "left", "national", "amount", "level", "order", "practice", "research", "sense", "service", "area", "cut",
            "hot", "instead", "least", "natural", "physical", "piece", "show", "society", "try", "check", "choose", "develop", "second", "useful", "web",
            "activity", "boss", "short", "story", "call", "industry", "last", "media", "mental", "move", "pay", "sport", "thing", "actually", "against", "far",
            "fun", "house", "let", "page", "remember", "term", "test", "within", "along", "answer", "increase", "oven", "quite", "scared", "single", "sound",
            "again", "community", "definition", "focus", "individual", "matter", "safety", "turn", "everything", "kind", "quality", "soil", "ask", "board", "buy",
            "development", "guard", "hold"
        };
        trackables = new Queue<WordToTrack>();

        // Each GetNextWord call also enqueues a tracker, which keeps the queue and the buffer in
        // step. The loop stops once the length is at least numberOfCharacters, so the buffer can
        // end a little longer.
        while(holderText.Length < numberOfCharacters) {
            holderText += GetNextWord() + " ";
        }

        // Both texts put the pending words in front and the rest of the buffer behind, so the
        // hidden copy wraps exactly like the coloured display.
        hiddenText.text = GetHiddenWord();
        displayText.text = GetDisplayWord(false);
	}

    public void StartGame() {
        moguAnimator.Play(moguCopyStateName);
        
        // Forces a layout pass so cachedTextGenerator holds current line data. Reading lines[1]
        // needs the text to wrap onto at least two lines.
        Canvas.ForceUpdateCanvases();
        // Counts the words before the first character of the second line. The trailing space adds
        // one empty entry to the split, so one is subtracted: "the of and " splits into four
        // pieces, which gives three words.
        topLineWordsCount = Mathf.Max(1, hiddenText.text.Substring(0, hiddenText.cachedTextGenerator.lines[1].startCharIdx).Split(' ').Length -1);
        // Registers the first word with TypableWords before the timer starts.
        Initiate();
        StartCoroutine(StartTimer());

        bgmPlayer.Instance.TryToPlay(startedMusic);
    }


    public string GetNextWord() {
        // With integer bounds, Random.Range excludes the upper bound, so every index of the list
        // can be drawn.
        string newWord = wordList[Random.Range(0, wordList.Length)];
        trackables.Enqueue(new WordToTrack(this, newWord, typedWordColor, untypedWordColor));
        return newWord;
    }

    IEnumerator StartTimer() {
        currentTime = timeLimit;

        while (currentTime > 0) {
            currentTime -= Time.deltaTime;
            // The bar shrinks in a straight line from full width to zero, and Max stops the scale
            // going negative on the last frame.
            timeLimitBar.localScale = new Vector3(Mathf.Max(0,currentTime / timeLimit), 1, 1);
            yield return null;
        }

        //EndGame
        moguAnimator.Stop();
        showTextObject.SetActive(false);
        endPanel.SetActive(true);
        gamePanel.SetActive(false);

        SoundClipsPlayer.Instance.PlaySound(endClip);


        bgmPlayer.Instance.TryToPlay(normalMusic);

        // Integer division treats five characters as one word, so 123 correct characters give 24
        // WPM.
        int WPM = charsTypedCorrectly/5;
        PlayerPrefs.SetInt("WPM", WPM);
        correctText.text = "Your WPM is: \n" + WPM;


        // A negative result means no medal, and any other value indexes the Medals array.
        int medalObtained = HighScoresManager.Instance.WPMMedalObtained(WPM);

        if (medalObtained >= 0) {
            Medal.enabled = true;
            Medal.sprite = Medals[medalObtained];
        }
        else {
            Medal.enabled = false;
        }

        medalFeedbackText.text = HighScoresManager.Instance.GetWPMMedalFeedbackText(medalObtained);
    }

    private string GetHiddenWord() {
        // Swaps the buffer's first word for the queue head and puts the finished top-line words in
        // front. With pending "the of ", head "and" and buffer "and to a ", the result is "the of
        // and to a ".
        return pendingDeleteWords + trackables.Peek().GetWord() + " " + holderText.Substring(holderText.IndexOf(" ") + 1);
    }

    public  void Spacebar() {
        // Extra spaces are ignored unless the last keystroke finished a word.
        if (!nextWordPending)
            return;

        nextWordPending = false;

        

        // Refills the buffer after OnCorrectLetter removed the finished word.
        while (holderText.Length < numberOfCharacters) {
            holderText += GetNextWord() + " ";
        }

        // Once as many words are finished as fit on the top line, the prefix is dropped so the
        // next line moves up to the top, and the new first line is measured.
        if (pendingWordsSize >= topLineWordsCount) {
            pendingWordsSize = 0;
            pendingDeleteWords = string.Empty;
            hiddenText.text = GetHiddenWord();
            Canvas.ForceUpdateCanvases();
            topLineWordsCount = Mathf.Max(1, hiddenText.text.Substring(0, hiddenText.cachedTextGenerator.lines[1].startCharIdx).Split(' ').Length - 1);
            
            Debug.Log("Words in Line: " + topLineWordsCount);
        }

        // Rebuilt on every call so both texts show the new head word.
        hiddenText.text = GetHiddenWord();
        displayText.text = GetDisplayWord(false);

        // Hands the new head word to TypableWords so typing is matched against it.
        Initiate();



        
    }

    public void Initiate() {
        // Peek throws on an empty queue, so this relies on the buffer always being refilled first.
        typableWords.AddWordToList(trackables.Peek());
    }

    private string GetDisplayWord(bool complete) {
        // Wraps the pending words in a hex colour tag, then adds the head word's own coloured
        // markup and the rest of the buffer. X2 pads each channel to two digits, so 5 becomes 05.
        return "<color=#" + pendingDeleteColor.r.ToString("X2") + pendingDeleteColor.g.ToString("X2") + pendingDeleteColor.b.ToString("X2") + pendingDeleteColor.a.ToString("X2") + ">" + pendingDeleteWords + "</color>" + trackables.Peek().getRichTextWord(complete) + " " + holderText.Substring(holderText.IndexOf(" ") + 1);
    }

    
    /// <summary>
    /// Runs for each correct letter, and complete is true when that letter finishes the head word.
    /// </summary>
    public void OnCorrectLetter(bool complete) {
        charsTypedCorrectly++;

        displayText.text = GetDisplayWord(complete);
        if (complete) {
            // Moves the finished word from the queue into the pending prefix and stops tracking
            // it. Removing the buffer's first word keeps the two aligned.
            WordToTrack old = trackables.Dequeue();
            pendingDeleteWords += old.GetWord() + " ";
            pendingWordsSize++;
            typableWords.RemoveWord(old);

            nextWordPending = true;

            holderText = holderText.Substring(holderText.IndexOf(" ") +1);
        }
    }

    public void OnWrongLetter() {
        SoundClipsPlayer.Instance.PlaySound(wrongWordClip);
        displayText.text = GetDisplayWord(false);
    }
}
