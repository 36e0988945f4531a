/*
 * Drives an on-screen keyboard as a single instance that survives scene loads. UI keys call
 * FingerDownOnKey and FingerUpOnKey with their character. The character is cased by the
 * capitalised flag and passed to whoever subscribes to the two delegates. ToggleCaps and
 * ChangeKeyboard switch between cases and between the letter and symbol layouts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Keyboard : MonoBehaviour
{
    [Header("Audio References")]
    public AudioClip keyboardTapSound;
    public AudioSource sfxAudiosource;

    [Header("Keyboard References")]
    public GameObject keyboardCanvasParent;

    string input;

    [Header("Object References")]
    public GameObject alphabetParent;
    public GameObject symbolsParent;
    public Text changeSymbolText;

    public delegate void OnKeyUp(string value);
    public OnKeyUp onKeyUpDelegate;

    public delegate void OnKeyDown(string value);
    public OnKeyDown onKeyDownDelegate;

    [Header("Capitalisation Parameters")]
    public Image capitaliseButtonImage;
    public Sprite capitalisedSprite;
    public Sprite unCapitalisedSprite;
    public Text[] textToCapitalise;
    public bool capitalised;

    public static Keyboard Instance;

    public Text feedbackTKeyboardInput;

    private void Awake()
    {
        // First we check if there are any other instances conflicting
        if (Instance != null)
        {
            // If that is the case, we destroy this duplicate instance
            DestroyImmediate(gameObject);
            return;
        }

        // Here we save our singleton instance
        Instance = this;

        // Furthermore we make sure that we don't destroy between scenes
        DontDestroyOnLoad(gameObject);

    }

    // Use this for initialization
    void Start()
    {
        sfxAudiosource = this.GetComponentInChildren<AudioSource>();
        sfxAudiosource.clip = keyboardTapSound;

        // Starting with only the letters shown makes the two parents opposite, which
        // ChangeKeyboard relies on when it flips both.
        symbolsParent.SetActive(false);
        alphabetParent.SetActive(true);

        // Empty handlers keep both delegates non-null, so invoking them without a subscriber does
        // not throw. Subscribers must add with += so these handlers are not replaced.
        onKeyUpDelegate += delegate (string s) { };
        onKeyDownDelegate += delegate (string s) { };
    }

    public void ToggleCaps()
    {
        capitalised = !capitalised;
        capitaliseButtonImage.sprite = (capitalised) ? capitalisedSprite : unCapitalisedSprite;

        foreach (Text T in textToCapitalise)
        {
            // Labels are recased in place, and invariant casing keeps results the same on every
            // system culture.
            T.text = (capitalised) ? T.text.ToUpperInvariant() : T.text.ToLowerInvariant();
        }
    }

    public void ChangeKeyboard()
    {
        alphabetParent.SetActive(!alphabetParent.activeSelf);
        symbolsParent.SetActive(!symbolsParent.activeSelf);

        // The button shows the layout it will switch to: "$123" while the letters are visible,
        // "abc" while the symbols are visible.
        changeSymbolText.text = (alphabetParent.activeSelf) ? "$123" : "abc";
    }

    public void FingerDownOnKey(string key)
    {
        onKeyDownDelegate(((capitalised) ? key.ToUpperInvariant() : key.ToLowerInvariant()));
    }

    public void FingerUpOnKey(string key)
    {
        // The tap sound plays only on release, and only when an AudioSource was found under this
        // object.
        if (sfxAudiosource != null)
        {
            sfxAudiosource.PlayOneShot(keyboardTapSound);
        }
        onKeyUpDelegate(((capitalised) ? key.ToUpperInvariant() : key.ToLowerInvariant()));
    }

    public void FingerExitKey()
    {
    }
}
