/*
 * Drives an on-screen keyboard that makes the player type a fixed story reply. Each key press is
 * checked against the next character of the reply, and a correct press appends a chunk of the
 * reply to the typed text. The typed text shows in white and the rest of the reply in grey.
 * actualText stays a prefix of currentStoryReply, and every input method relies on that to index
 * the reply. A handle slides the keyboard between two positions, and SubmitText sends the typed
 * text to ConversationLogger.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class KeyboardManager : MonoBehaviour
{
    [Header("Reference Parameters")]
    [SerializeField] private Transform keyboardParent;
    [SerializeField] private CanvasGroup inputFeedbackCanvasGroup;
    [SerializeField] private Text inputFeedbackText;
    [SerializeField] private Canvas mainCanvas;
    [SerializeField] private Transform MaxWidth; 
    [SerializeField] private GameObject alphabetsKeyboardParent;
    [SerializeField] private GameObject symbolsKeyboardParent;
    private bool isAlphabetKeyboard = true;
    /// <summary>
    /// Taken from the keyboard's scene position in Start; the shown position shares its x and z but
    /// sits at y 0.
    /// </summary>
    private Vector3 hiddenKeyboardPosition;
    private Vector3 showKeyboardPosition;
    [SerializeField] private float keyboardTranslationSpeed = 1000;

    [Header("Input Feedback Parameters")]
    [SerializeField] private bool _isKeyboardOpen;
    [Header("Input Feedback Parameters")]
    [SerializeField] private float inputFeedbackTextFadingSpeed = 5;
    [SerializeField] private string colorCodeWhite = "#ffffffff";
    [SerializeField] private string colorCodeGrey = "#c0c0c0ff";
    /// <summary>
    /// Only grows by substrings of the reply taken at its own end and only shrinks by truncation or
    /// clearing, so it stays a prefix of currentStoryReply.
    /// </summary>
    [SerializeField] private string actualText = string.Empty;

    [Header("Story parameters")]
    [SerializeField] List<Storyline> story;
    
    [Header("Debug Parameters")]
    [SerializeField] private string lettersToAdd = "";
    [SerializeField] private string currentStoryReply = "";
    Regex _checkAlphabetical;
    #region Singleton
    public static KeyboardManager Instance;

    void Awake()
    {
        if (Instance != null && Instance != this)
            Destroy(this.gameObject);

        Instance = this;
    }
    #endregion
    void Start()
    {
        alphabetsKeyboardParent.SetActive(true);
        symbolsKeyboardParent.SetActive(false);
        isAlphabetKeyboard = true;

        // Matches letters plus '.' and '?', which act as stop points: typing advances from one to
        // the next, and backspace cuts back to the last one.
        _checkAlphabetical = new Regex(@"[a-zA-Z.?]");
        hiddenKeyboardPosition = keyboardParent.position;
        showKeyboardPosition = new Vector3(hiddenKeyboardPosition.x, 0, hiddenKeyboardPosition.z);
        keyboardParent.position = showKeyboardPosition;
        currentStoryReply = story[0].thePossibleReplies[0];
        // The feedback line is built the same way after every change: a "> " prompt, then the
        // typed text and the remainder in rich-text color tags.
        inputFeedbackText.text = "> <color=" + colorCodeWhite + ">" + actualText + "</color><color=" + colorCodeGrey + ">" + GetRemainderText() + "</color>";

    }

    private IEnumerator OpenKeyboard()
    {
        // MoveTowards never overshoots, so the position reaches the target exactly and the loop
        // ends.
        while(keyboardParent.position != showKeyboardPosition)
        {
            yield return null;
            keyboardParent.position = Vector3.MoveTowards(keyboardParent.position, showKeyboardPosition, Time.deltaTime * keyboardTranslationSpeed);
            inputFeedbackCanvasGroup.alpha += Time.deltaTime * inputFeedbackTextFadingSpeed;
        }
    }
    private IEnumerator CloseKeyboard()
    {
        while(keyboardParent.position != hiddenKeyboardPosition)
        {
            yield return null;
            keyboardParent.position = Vector3.MoveTowards(keyboardParent.position, hiddenKeyboardPosition, Time.deltaTime * keyboardTranslationSpeed);
            inputFeedbackCanvasGroup.alpha -= Time.deltaTime * inputFeedbackTextFadingSpeed;

        }
    }
    public void OnChangeSymbols()
    {
        alphabetsKeyboardParent.SetActive(!isAlphabetKeyboard);
        symbolsKeyboardParent.SetActive(isAlphabetKeyboard);
        isAlphabetKeyboard = !isAlphabetKeyboard;
    }
    public void PointerOnKeyboardHandle()
    {
        _isKeyboardOpen = !_isKeyboardOpen;
        if(_isKeyboardOpen)
        {
            // Stopping the running slide first keeps an opening and a closing coroutine from
            // moving the keyboard against each other.
            StopAllCoroutines();
            StartCoroutine(OpenKeyboard());
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(CloseKeyboard()); 
        }
    }
    public void AddLetterToInputFeedback(string letter)
    {
        // Once the whole reply is typed, further keys are ignored.
        if(actualText.Length >= currentStoryReply.Length)
            return;
        // A key counts only if it equals the next reply character in lower case, so keys must send
        // lower-case values to match.
        if(letter != currentStoryReply[actualText.Length].ToString().ToLower())
        {
            Debug.LogFormat("Expected letter: {0}   Received Letter: {1}", currentStoryReply[actualText.Length].ToString().ToLower(), letter);
            return;
        }

        // The chunk can be longer than the key pressed, because it carries spaces and other
        // characters up to the next stop point.
        lettersToAdd = GetLettersToAdd();
        actualText += lettersToAdd;
        inputFeedbackText.text = "> <color=" + colorCodeWhite + ">" + actualText + "</color><color=" + colorCodeGrey + ">" + GetRemainderText() + "</color>";
    
    }

    /// <summary>
    /// Starts at the end of the typed text and looks for a stop character, then for the next stop
    /// after it. It returns the text up to that second stop, or all the rest if there is none.
    /// Example: for the reply "Hi there" with "H" typed, i is 1 ('i') and ii is 3 ('t'), so it
    /// returns Substring(1, 2), which is "i ".
    /// </summary>
    private string GetLettersToAdd()
    {
        if(actualText.Length == currentStoryReply.Length)
        {
            Debug.Log("Actual text is the same as the reply's text. Returning empty..");
            return string.Empty;
        }
        for(int i = actualText.Length; i < currentStoryReply.Length; i++)
        {
            if(_checkAlphabetical.IsMatch(currentStoryReply[i].ToString()))
            {
                for(int ii = i + 1; ii < currentStoryReply.Length; ii++)
                {
                    if(_checkAlphabetical.IsMatch(currentStoryReply[ii].ToString()))
                    {
                        Debug.LogFormat("{0} and {1} matches alphabetical. Returning: \"{2}\"", currentStoryReply[i], currentStoryReply[ii], currentStoryReply.Substring(actualText.Length,ii-i));
                        return currentStoryReply.Substring(actualText.Length,ii-i);
                    }
                }
            }
        }

        Debug.LogFormat("Couldn't find a next alphabet, returning the whole reply: \"{0}\"", currentStoryReply.Substring(actualText.Length,currentStoryReply.Length -actualText.Length));
        return currentStoryReply.Substring(actualText.Length,currentStoryReply.Length -actualText.Length);
    }

    private string GetRemainderText()
    {
        if(actualText.Length == currentStoryReply.Length)
            return string.Empty;
        return currentStoryReply.Substring(actualText.Length,currentStoryReply.Length -actualText.Length);
    }

    /// <summary>
    /// Cuts the text at the nearest stop character from the end, dropping it and everything after
    /// it. Example: "Hi " becomes "H". Text with no stop character is left unchanged.
    /// </summary>
    public void RemoveLastLetterFromInputFeedback()
    {
        if(actualText.Length == 0)
            return;
        for(int i = actualText.Length - 1 ; i >= 0 && i < actualText.Length; i--)
        {
            if(_checkAlphabetical.IsMatch(actualText[i].ToString()))
            {
                Debug.LogFormat("Backspacing, removing: \"{0}\"", actualText.Substring(i,actualText.Length-i));
                actualText = actualText.Substring(0, actualText.Length - (actualText.Length - i));
                break;
            }
        }
        inputFeedbackText.text = "> <color=" + colorCodeWhite + ">" + actualText + "</color><color=" + colorCodeGrey + ">" + GetRemainderText() + "</color>";
        
    }
    /// <summary>
    /// The reply is not advanced, so after clearing, the same reply shows in grey again.
    /// </summary>
    public void SubmitText()
    {
        ConversationLogger.Instance.AddText(SpeechOwner.Ours, actualText);
        this.actualText = string.Empty;
        inputFeedbackText.text = "> <color=" + colorCodeWhite + ">" + actualText + "</color><color=" + colorCodeGrey + ">" + GetRemainderText() + "</color>";

    }


}
