/*
 * Runs a scripted chat scene as a sequence of phases. The player types an age on an on-screen
 * keyboard, taps one of two floating gender symbols, answers a camera prompt, and then reaches a
 * question phase where any key press reveals the next part of a fixed reply. UI events call the
 * public methods, and each answer starts a chain of coroutines, started by name, that post timed
 * lines to ConversationLogger, slide the keyboard in or out, and advance currentPhase. actualText,
 * currentMessageList and currentMessageIndex are reused by every phase and reset at the start of
 * each step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public class SceneOneHandler : MonoBehaviour {

    [Header("Reference Parameters")]
    [SerializeField] Transform keyboardParent;
    [SerializeField] CanvasGroup keyboardCanvasGroup;
    [SerializeField] GameObject touchFeedbackGameObject;
    [SerializeField] Text touchFeedbackText;
    [SerializeField] Text inputFeedbackText;
    [SerializeField] GameObject alphabetsKeyboardParent;
    [SerializeField] GameObject symbolsKeyboardParent;
    [Header("Required Parameters")]
    [SerializeField] float keyboardTranslationSpeed = 1000f;
    /// <summary>
    /// Colour fields are inserted into Unity rich-text color tags, so they must hold values such as
    /// "#rrggbbaa" or the tags render as literal text.
    /// </summary>
    [SerializeField] string colorCodeWhite = "#ffffffff";
    [SerializeField] string colorCodeDarkGrey = "#c0c0c0ff";
    [SerializeField] string colorCodeRed = "#ff0000ff";
    [SerializeField] float canvasAppearSpeed = 3f;
    [SerializeField] float shakeSpeed = 3f;
    [SerializeField] float shakeIntensity = 2f;

    [Header("Scene Zero Specific References")]
    [SerializeField] Text ageFeedbackText;

    [Header("Story Specific Parameters: Age")]
    [SerializeField] List<Message> kidAgeResponseList;
    [SerializeField] List<Message> teenAgeResponseList;
    [SerializeField] List<Message> adultAgeResponseList;
    [SerializeField] List<Message> oldAgeResponseList;
    [SerializeField] List<Message> liarAgeResponseList;

    [Header("Story Specific Parameters: Gender")]
    [SerializeField] CanvasGroup genderSymbolCanvasGroup;
    [SerializeField] Transform maleGenderSymbol;
    [SerializeField] Transform femaleGenderSymbol;
    [SerializeField] List<Message> maleResponseList;
    [SerializeField] List<Message> femaleResponseList;

    [Header("Story Specific Parameters: Camera")]
    [SerializeField] GameObject allowCameraPermission;
    [SerializeField] List<Message> cameraDenyMaleResponseList;
    [SerializeField] List<Message> cameraDenyFemaleResponseList;
    [SerializeField] List<Message> cameraAllowMaleResponseList;
    [SerializeField] List<Message> cameraAllowFemaleResponseList;

    /// <summary>
    /// Age is declared first in PHASE, so it is the zero value this field holds unless the
    /// inspector sets another.
    /// </summary>
    [SerializeField] PHASE currentPhase;
    [Header("Debug Parameters")]
    [SerializeField] string actualText = string.Empty;
    [SerializeField] int ageGiven = -1;
    [SerializeField] List<Message> currentMessageList;
    [SerializeField] int currentMessageIndex = -1;
    [SerializeField] bool answeredGender = false;
    [SerializeField] bool confirmedGender = false;
    [SerializeField] bool isMale = false;
    [SerializeField] string currentStoryReply;

    Text textReference;
    Vector3 hiddenKeyboardPosition;
    Vector3 showKeyboardPosition;
    GameObject heldGameObject;
    Regex _checkAlphabetical;

    void Start() {
        _checkAlphabetical = new Regex(@"[a-zA-Z]");
        genderSymbolCanvasGroup.gameObject.SetActive(false);
        hiddenKeyboardPosition = keyboardParent.position;
        // The shown position keeps the hidden x and z and only moves y to 0, so the keyboard
        // slides vertically into view.
        showKeyboardPosition = new Vector3(hiddenKeyboardPosition.x, 0f, hiddenKeyboardPosition.z);
        // Coroutines are started by name throughout, which is what lets AskGender later stop
        // ShowGenderSymbols by its string name.
        StartCoroutine("OpenKeyboard");
        inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">> ...</color>";
        touchFeedbackGameObject.SetActive(false);
    }

    IEnumerator OpenKeyboard() {
        // MoveTowards never overshoots and eventually lands exactly on the target, so this exact
        // comparison ends the loop.
        while (keyboardParent.position != showKeyboardPosition) {
            yield return null;
            keyboardParent.position = Vector3.MoveTowards(keyboardParent.position,
                                                          showKeyboardPosition,
                                                          Time.deltaTime * keyboardTranslationSpeed);
        }
        // Raycasts are enabled only after the keyboard arrives, so keys can't be pressed while it
        // is still sliding in.
        keyboardCanvasGroup.blocksRaycasts = true;
    }

    IEnumerator CloseKeyboard() {
        // Input is blocked before the slide starts, so no key can fire while the keyboard leaves.
        keyboardCanvasGroup.blocksRaycasts = false;
        while (keyboardParent.position != hiddenKeyboardPosition) {
            yield return new WaitForEndOfFrame();
            keyboardParent.position = Vector3.MoveTowards(keyboardParent.position,
                                                          hiddenKeyboardPosition,
                                                          Time.deltaTime * keyboardTranslationSpeed);
        }
    }

    #region Age Phase
    public void AddLetterToInputFeedback(string letter) {
        switch (currentPhase) {
            case (PHASE.Age):
                // Age input is capped at three characters, so the largest age that can be parsed
                // is 999.
                if (actualText.Length >= 3){
                    return;
                }
                actualText += letter;
                inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">> </color><color=" + colorCodeWhite + ">" + actualText + "</color>";
                break;
            // In the question phase the pressed letter is ignored: each press appends the next
            // chunk of currentStoryReply, so the player can only ever type the scripted reply.
            case (PHASE.Question):
                if (actualText.Length >= currentStoryReply.Length) {
                    return;
                }
                actualText += GetLettersToAdd();
                // Typed text is shown in white and the untyped remainder of the reply in dark
                // grey, as a hint of what is left.
                inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">> </color><color=" + colorCodeWhite + ">" + actualText + "</color><color=" + colorCodeDarkGrey + ">" +GetRemainderText() + "</color>";
                break;
        }
    }

    public void Backspace() {
        if (actualText.Length == 0) {
            return;
        }
        // Only the age phase deletes characters; in other phases a backspace press changes
        // nothing.
        switch (currentPhase) {
            case (PHASE.Age):
                actualText = actualText.Substring(0, actualText.Length - 1);
                if (actualText.Length == 0) {
                    inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">> ...</color>";
                    return;
                }
                inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">></color><color=" + colorCodeWhite + "> " + actualText + "</color>";
                break;
        }
    }

    public void SubmitAnswer() {
        switch (currentPhase) {
            case (PHASE.Age):
                ageFeedbackText.text = "How old are you?\n<color=" + colorCodeRed + ">" + actualText + "</color>";
                inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">> ...</color>";
                StartCoroutine("GeneralAgeResponse");
                // The phase moves to Gender at once, before the response coroutine has run, and
                // AddLetterToInputFeedback has no Gender case, so further key presses are ignored.
                currentPhase = PHASE.Gender;
                break;
            case (PHASE.Question):
                inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">> ...</color>";
                StartCoroutine("StartQuestion");
                break;
        }
    }

    /// <summary>
    /// Returns the text from the current cursor up to, but not including, the next letter after the
    /// first remaining letter. For reply "Yes" and empty actualText: i=0 'Y' matches, j=1 'e'
    /// matches, and Substring(0, 1) returns "Y". With actualText "Ye", 's' has no later letter, so
    /// the loop falls through and the remainder "s" is returned.
    /// </summary>
    string GetLettersToAdd() {
        if (actualText.Length == currentStoryReply.Length) {
            Debug.Log("Actual text is the same as the reply's text. Returning empty..");
            return string.Empty;
        }
        for (int i = actualText.Length; i < currentStoryReply.Length; i++) {
            if (_checkAlphabetical.IsMatch(currentStoryReply[i].ToString())) {
                for (int j = i+1; j < currentStoryReply.Length; j++) {
                    if (_checkAlphabetical.IsMatch(currentStoryReply[j].ToString())) {
                        Debug.LogFormat("{0} and {1} matches alphabetical. Returning: \"{2}\"", currentStoryReply[i], currentStoryReply[j], currentStoryReply.Substring(actualText.Length, j - i));
                        return currentStoryReply.Substring(actualText.Length, j - i);
                    }
                }
            }
        }
        Debug.LogFormat("Couldn't find a next alphabet, returning the whole reply: \"{0}\"", currentStoryReply.Substring(actualText.Length, currentStoryReply.Length - actualText.Length));
        return currentStoryReply.Substring(actualText.Length, currentStoryReply.Length - actualText.Length);
    }

    /// <summary>
    /// Returns the untyped tail of the reply, which is empty once the whole reply has been typed.
    /// </summary>
    string GetRemainderText() {
        if (actualText.Length == currentStoryReply.Length) {
            return string.Empty;
        }
        return currentStoryReply.Substring(actualText.Length, currentStoryReply.Length - actualText.Length);
    }

    #region Multi-touch-passthrough
    public void FingerDownOnKey(GameObject keyPressed) {
        // The pressed key is remembered so that a release counts only if it happens on the same
        // key.
        heldGameObject = keyPressed;
        // The popup copies the label of the key's child Text, and that label becomes the letter
        // added on release.
        touchFeedbackText.text = keyPressed.GetComponentInChildren<Text>().text;
        touchFeedbackGameObject.SetActive(true);
        touchFeedbackGameObject.transform.position = keyPressed.transform.position;
    }

    public void FingerExitKey() {
        // Sliding off a key clears the held key, so a later release elsewhere adds nothing.
        heldGameObject = null;
        touchFeedbackGameObject.SetActive(false);
    }

    public void FingerUpOnSameKey(GameObject keyLeft) {
        if (heldGameObject == keyLeft) {
            // The letter comes from the popup label, which FingerDownOnKey copied from the key.
            AddLetterToInputFeedback(touchFeedbackText.text);
        }
        // The popup is hidden and the held key is cleared whether or not a letter was added.
        FingerExitKey();
    }
    #endregion

    IEnumerator GeneralAgeResponse() {
        yield return new WaitForSecondsRealtime(0.1f);
        ConversationLogger.Instance.AddText(SpeechOwner.Theirs, "I see...");
        // Empty or non-numeric text gives 0, which gets the liar response.
        int.TryParse(actualText, out ageGiven);
        // The typed text is cleared so the next phase that uses actualText starts empty.
        actualText = string.Empty;
        DetermineSpecificAgeResponse(ageGiven);
    }

    void DetermineSpecificAgeResponse(int age) {
        // 0 -> 7
        if (age < 8 || age > 89) {
            // Each age list is copied into a new list, but the copy is shallow, so the Message
            // objects are shared with the serialized list.
            currentMessageList = new List<Message>(liarAgeResponseList);
            StartCoroutine("AgeResponse");
            return;
        }
        // 8 -> 12
        else if (age < 13) {
            currentMessageList = new List<Message>(kidAgeResponseList);
            StartCoroutine("AgeResponse");
            return;
        }
        // 13 -> 21
        else if (age < 22) {
            currentMessageList = new List<Message>(teenAgeResponseList);
            StartCoroutine("AgeResponse");
            return;
        }
        // 22 -> 40
        else if (age < 41) {
            currentMessageList = new List<Message>(adultAgeResponseList);
            StartCoroutine("AgeResponse");
            return;
        }
        // 41 -> 89
        else if (age < 90) {
            currentMessageList = new List<Message>(oldAgeResponseList);
            StartCoroutine("AgeResponse");
            return;
        }
    }

    IEnumerator AgeResponse() {
        currentMessageIndex = 0;
        // Every "<AGE>" tag in the selected messages is replaced with the age in red. Because the
        // Message objects are shared, the replacement is written into the serialized list's
        // objects.
        string replacementString = "<color=" + colorCodeRed + ">" + ageGiven.ToString() + "</color>";
        for (int i = 0; i < currentMessageList.Count; i++) {
            currentMessageList[i].message = currentMessageList[i].message.Replace("<AGE>", replacementString);
        }
        while (currentMessageIndex < currentMessageList.Count) {
            // Each message's delay is waited in real time before it is posted, so the pacing
            // ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(currentMessageList[currentMessageIndex].delay);
            ConversationLogger.Instance.AddText(SpeechOwner.Theirs, currentMessageList[currentMessageIndex].message);
            currentMessageIndex++;
        }
        yield return new WaitForSecondsRealtime(0.4f);
        // The keyboard slides away while the conversation continues, because gender is answered by
        // tapping symbols instead.
        StartCoroutine("CloseKeyboard");
        ConversationLogger.Instance.AddText(SpeechOwner.Theirs, "Anyways..");
        yield return new WaitForSecondsRealtime(0.4f);
        StartCoroutine("AskGender");
    }
    #endregion

    #region Gender Phase
    IEnumerator AskGender() {
        // Raycasts stay off until ShowGenderSymbols raises the alpha past 0.2, so the symbols
        // can't be tapped while they are still almost invisible.
        genderSymbolCanvasGroup.blocksRaycasts = false;
        genderSymbolCanvasGroup.gameObject.SetActive(true);
        StartCoroutine("ShowGenderSymbols");
        ConversationLogger.Instance.AddText(SpeechOwner.Theirs, "What about your gender?");
        // Resetting these makes the first tap in ChooseGender post new lines instead of editing an
        // old one.
        answeredGender = false;
        textReference = null;

        Vector3 mAnchorPosition = maleGenderSymbol.position;
        Vector3 fAnchorPosition = femaleGenderSymbol.position;
        List<int> randSeeds = new List<int>();
        // Random.Range with int bounds excludes the maximum, so each offset is 0 to 998. The
        // offsets shift each symbol's sine phase, so the two symbols bob out of step.
        randSeeds.Add(UnityEngine.Random.Range(0, 999));
        randSeeds.Add(UnityEngine.Random.Range(0, 999));
        while (!answeredGender) {
            yield return new WaitForEndOfFrame();
            // Each symbol moves only on y around its starting position, by up to shakeIntensity
            // units, at shakeSpeed radians per second of Time.time.
            maleGenderSymbol.position = mAnchorPosition + (new Vector3(0f, Mathf.Sin((Time.time + randSeeds[0]) * shakeSpeed) * shakeIntensity, 0f));
            femaleGenderSymbol.position = fAnchorPosition + (new Vector3(0f, Mathf.Sin((Time.time + randSeeds[1]) * shakeSpeed) * shakeIntensity, 0f));
        }
        // The first tap sets answeredGender, which ends the bobbing and stops the fade-in wherever
        // it has reached.
        StopCoroutine("ShowGenderSymbols");
    }

    IEnumerator ShowGenderSymbols() {
        while (genderSymbolCanvasGroup.alpha < 0.2f) {
            yield return new WaitForEndOfFrame();
            genderSymbolCanvasGroup.alpha += canvasAppearSpeed * Time.deltaTime;
        }
        genderSymbolCanvasGroup.blocksRaycasts = true;
        // CanvasGroup clamps alpha to 1, so this loop does end once the increments reach full
        // opacity.
        while (genderSymbolCanvasGroup.alpha != 1f) {
            yield return new WaitForEndOfFrame();
            genderSymbolCanvasGroup.alpha += canvasAppearSpeed * Time.deltaTime;
        }
    }

    public void ChooseGender(bool _isMale) {
        // A second tap on the same symbol confirms the choice and starts the response. A tap on
        // the other symbol only rewrites the shown answer and waits for a new confirmation.
        if (answeredGender && isMale == _isMale) {
            currentMessageList = isMale ? maleResponseList : femaleResponseList;
            StartCoroutine("GenderResponse");
            return;
        }
        answeredGender = true;
        SelectInitialGender(_isMale);
        // isMale is set after SelectInitialGender, so the confirmation check compares against the
        // previous tap.
        isMale = _isMale;
    }

    void SelectInitialGender(bool _isMale) {
        string message = _isMale ? "I'm MALE." : "I'm FEMALE";
        // Only the first tap posts the answer and "Are you sure?". Later tap changes edit that
        // same answer line in place.
        if (textReference == null) {
            textReference = ConversationLogger.Instance.AddText(SpeechOwner.Ours, message);
            ConversationLogger.Instance.AddText(SpeechOwner.Theirs, "Are you sure?");
        }
        else {
            textReference.text = message;
        }
    }

    IEnumerator GenderResponse() {
        textReference = ConversationLogger.Instance.AddText(SpeechOwner.Ours, "Yes.");
        // Hiding the symbols' object stops any further ChooseGender taps from being received.
        genderSymbolCanvasGroup.gameObject.SetActive(false);
        currentMessageIndex = 0;
        while (currentMessageIndex < currentMessageList.Count) {
            yield return new WaitForSecondsRealtime(currentMessageList[currentMessageIndex].delay);
            ConversationLogger.Instance.AddText(SpeechOwner.Theirs, currentMessageList[currentMessageIndex].message);
            currentMessageIndex++;
        }
        yield return new WaitForSecondsRealtime(1f);
        ConversationLogger.Instance.AddText(SpeechOwner.Theirs, "Can I use your camera? winkwink");
        // The permission object is shown only after all gender messages have played, so
        // AllowCameraPosition can't run before then.
        allowCameraPermission.SetActive(true);
    }
    #endregion

    #region Camera Phase
    public void AllowCameraPosition(bool allow) {
        string replyToPlayer = string.Empty;
        if (allow) {
            // The response list depends on both the camera answer and the confirmed gender, giving
            // four possible lists.
            currentMessageList = isMale ? new List<Message>(cameraAllowMaleResponseList) : new List<Message>(cameraAllowFemaleResponseList);
            replyToPlayer = "You can.";
        }
        else {
            currentMessageList = isMale ? new List<Message>(cameraDenyMaleResponseList) : new List<Message>(cameraDenyFemaleResponseList);
            replyToPlayer = "You can't.";
        }
        ConversationLogger.Instance.AddText(SpeechOwner.Ours, replyToPlayer);
        StartCoroutine("CameraResponse");
    }

    IEnumerator CameraResponse() {
        // The permission prompt is hidden once the response starts, so only one answer is taken.
        allowCameraPermission.SetActive(false);
        currentMessageIndex = 0;
        while (currentMessageIndex < currentMessageList.Count) {
            yield return new WaitForSecondsRealtime(currentMessageList[currentMessageIndex].delay);
            ConversationLogger.Instance.AddText(SpeechOwner.Theirs, currentMessageList[currentMessageIndex].message);
            currentMessageIndex++;
        }
        yield return new WaitForSecondsRealtime(1f);
        ConversationLogger.Instance.AddText(SpeechOwner.Theirs, "Are you ready?");
        // Question replies are typed on the alphabet keyboard, so the symbols layout is hidden.
        alphabetsKeyboardParent.SetActive(true);
        symbolsKeyboardParent.SetActive(false);
        currentPhase = PHASE.Question;
        actualText = string.Empty;
        // Setting the reply before drawing the feedback shows the whole of "Yes" in grey as the
        // hint before any key is pressed.
        currentStoryReply = "Yes";
        inputFeedbackText.text = "<color=" + colorCodeDarkGrey + ">> </color><color=" + colorCodeDarkGrey + ">" + GetRemainderText() + "</color>";
        StartCoroutine("OpenKeyboard");
    }

    IEnumerator StartQuestion() {
        // Submitting in the question phase only clears the typed text.
        actualText = string.Empty;
        yield break;
    }
    #endregion

    enum PHASE { Age, Gender, Camera, Question };

    [Serializable]
    public class Message {
        public string message;
        public float delay;

        public Message() { }

        public void SetMessage(string s) {
            message = s;
        }
    }
}
