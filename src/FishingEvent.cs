/*
 * Runs a timed typing fishing round: StartEvent spends hunger, registers a typable letter and
 * starts two coroutines that share the finished flag. FishGameLoop drains rod durability each
 * frame, and AnimatorTimeController holds the catch animation at a point set by currentProgress.
 * Each completed word calls Progress, which lets the clip advance one clipInterval. The round ends
 * after enough identifications, or in LoseFish when durability reaches zero. Won stores the best
 * hard-mode time in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FishingEvent : MonoBehaviour
{
    [SerializeField] Animator animator;
    [SerializeField] string easyFishName;

    [Header("Difficulty Parameters")]
    [SerializeField] Text difficultyText;
    [SerializeField] bool isHard;
    [SerializeField] float wrongPenalty;
    [SerializeField] int difficultIdentificationRequired;
    [SerializeField] RectTransform fishTransform;
    [SerializeField] Image fishImage;
    [SerializeField] Sprite difficultFishSprite;
    private Sprite easyFishSprite;
    [SerializeField] GameObject[] signboardFishObjects;

    [Header("Sounds")]
    [SerializeField] AudioClip fishStartClip;
    [SerializeField] AudioClip normalBGMClip;
    [SerializeField] AudioClip winSoundClip;
    [SerializeField] AudioClip loseSoundClip;

    [Header("Restart Parameters")]
    [SerializeField] Sprite rodSprite;

    [Header("Lose Parameters")]
    [SerializeField] Button backButton;
    [SerializeField] GameObject losePanel;
    [SerializeField] Image moguMouth;
    [SerializeField] Sprite sadMouthSpite;
    [SerializeField] Sprite brokenRodSprite;
    [SerializeField] Image fishingRodImage;
    [SerializeField] CanvasGroup fishyCanvasGroup;
    [SerializeField] Transform fishyTransform;
    [SerializeField] GameObject fishyParticle;
    private Vector3 fishyPos;
    private Quaternion fishyRot;

    [Header("Win Parameters")]
    [SerializeField] GameObject winPanel;
    [SerializeField] Text winText;
    [SerializeField] float timeTakenToWin;
    [SerializeField] GameObject moguFace;

    [Header("Medal Parameters")]
    [SerializeField] Text medalFeedback;
    [SerializeField] Image medalImage;
    [SerializeField] Sprite[] medals;

    [Header("Durability Parameters")]
    [SerializeField] GameObject durabilityGameObject;
    [SerializeField] Gradient durabilityBarGradient;
    [SerializeField] Transform durabilityBarTransform;
    [SerializeField] Image durabilityBarImage;
    [SerializeField] float maxDurability;
    private float currentDurability;

    [Header("Easy Fishing Parameters")]
    [SerializeField] int identificationsRequired;
    [SerializeField,Range(0,1)] float timeShortenedBy; // out of 1

    [Header("Interval Parameters")]
    [SerializeField] int currentProgress;
    [SerializeField] float clipInterval;
    [SerializeField] float clipEndingTime;

    [Header("Starting Parameters")]
    [SerializeField] GameObject fishTypable;
    [SerializeField] GameObject typableTextShower;
    int startChance;
    private bool finished;

    [Header("Hunger Parameters")]
    [SerializeField] GameObject hungerPanel;
    [SerializeField] int hungerConsumed;

    /// <summary>
    /// Each call lowers startChance. Calls that find it still above zero return without starting,
    /// so a round begins only once the count set in Start is used up.
    /// </summary>
    public void StartEvent()
    {
        if(startChance-- > 0)
        {
            return;
        }

        StartCoroutine(StartFishGame());
        // This runs before either loop reads finished, because StartFishGame yields twice before
        // starting them.
        finished = false;
    }

    public void ToggleDifficulty()
    {
        // This flips the mode rather than setting it, so OnEnable only calls it while isHard is
        // still false.
        isHard = !isHard;
        PlayerPrefs.SetString("isFishingHard", isHard ? "yes" : "no");
        fishTransform.localScale = Vector3.one * (isHard ? 2 : 1);
        if (isHard) { easyFishSprite = fishImage.sprite; fishImage.sprite = difficultFishSprite; }
        else { fishImage.sprite = easyFishSprite; }

        // signboardFishObjects needs at least two entries: index 0 is shown in easy mode and index
        // 1 in hard mode.
        signboardFishObjects[0].SetActive(!isHard);
        signboardFishObjects[1].SetActive(isHard);
    }

    /// <summary>
    /// Mistakes cost durability only in hard mode; FishGameLoop sees the drop on its next frame.
    /// </summary>
    public void Wrong()
    {
        if (isHard)
        {
            currentDurability -= wrongPenalty;
        }
    }

    void OnEnable()
    {
        if (PlayerPrefs.GetString("isFishingHard", "no") == "yes" && !isHard) ToggleDifficulty();

        difficultyText.text = "Tap to cast!" + '\n' + (isHard ? "Angry Fish - Hard" : "Small Fish - Easy");
        hungerPanel.SetActive(MoguStats.Instance.IsTooHungry());
    }

    IEnumerator StartFishGame()
    {
        MoguStats.Instance.UseFood(hungerConsumed);

        // Hard mode overwrites the serialized identificationsRequired before the interval below is
        // derived from it.
        if (isHard){ identificationsRequired = difficultIdentificationRequired; }
        bgmPlayer.Instance.TryToPlay(fishStartClip);
        fishTypable.GetComponent<ITrackableWord>().Initiate();
        typableTextShower.SetActive(true);

        durabilityGameObject.SetActive(true);
        currentDurability = maxDurability;

        animator.Play(easyFishName);
        // Waiting past the next frame lets the state started by Play take effect before
        // AnimatorTimeController reads its normalized time.
        yield return new WaitForEndOfFrame();
        yield return null;

        // With timeShortenedBy 0.2 and 4 identifications, clipEndingTime is 0.8 and clipInterval
        // 0.2. The clip then pauses at 0, 0.2, 0.4 and 0.6, and reaches 0.8 when all four are
        // done.
        clipEndingTime = 1 - timeShortenedBy;
        clipInterval = (1 - timeShortenedBy) / identificationsRequired;
        StartCoroutine(AnimatorTimeController());
        StartCoroutine(FishGameLoop());

        yield break;
    }

    IEnumerator FishGameLoop()
    {
        // Skipping a frame stops a Space press that ended the previous loop, which GetKeyDown
        // reports for that whole frame, from ending this one at once.
        yield return null;

        while (!Input.GetKeyDown(KeyCode.Space) && !finished)
        {
            timeTakenToWin += Time.deltaTime;
            currentDurability -= Time.deltaTime;
            // Durability drains by one per second, and the bar width is clamped at zero. For
            // example, 2.5 of 10 gives a scale of 0.25 and the gradient colour at 0.25.
            durabilityBarTransform.localScale = new Vector3(Mathf.Max(0, currentDurability / maxDurability), 1, 1);
            durabilityBarImage.color = durabilityBarGradient.Evaluate(currentDurability / maxDurability);

            if (currentDurability <= 0)
            {
                finished = true;
                StartCoroutine(LoseFish());
                yield break;
            }
            else if (currentProgress >= identificationsRequired)
            {
                // The win path only hides the bar and sets finished, which releases the animator
                // so the clip plays out.
                durabilityGameObject.SetActive(false);
                finished = true;
                yield break;
            }

            yield return null;
        }

        // Pressing Space counts as one identification and starts a fresh loop in place of this
        // one.
        currentProgress++;
        StartCoroutine(FishGameLoop());
        yield break;
    }

    /// <summary>
    /// Returns true while more words are needed. On the last one it hides the typing display and
    /// returns false, so the handler stops making letters.
    /// </summary>
    public bool Progress()
    {
        currentProgress++;
        if (currentProgress >= identificationsRequired)
        {
            typableTextShower.gameObject.SetActive(false);
            return false;
        }
        return true;
    }

    IEnumerator AnimatorTimeController()
    {
        while (true)
        {
            if (!finished)
            {
                // The clip freezes once it passes the point allowed by current progress, and it
                // resumes when Progress raises that point.
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > currentProgress * clipInterval)
                {
                    animator.speed = 0;
                }
                else
                {
                    animator.speed = 1;
                }
            }
            else
            {
                animator.speed = 1;
                yield break;
            }

            yield return null;
        }
    }

    void Start()
    {
        startChance = Random.Range(1, 1);
        durabilityGameObject.SetActive(false);
        typableTextShower.SetActive(false);
        losePanel.SetActive(false);
        winPanel.SetActive(false);
        currentProgress = 0;
    }
    
    public void Won()
    {
        moguFace.SetActive(true);
        typableTextShower.SetActive(false);
        // A medal shows only in hard mode, and only for a time below the minimum score from
        // HighScoresManager.
        medalImage.enabled = isHard && timeTakenToWin < HighScoresManager.Instance.minimumFishingScore();
        if (isHard)
        {
            // Keeps the lowest hard-mode time. The infinity default means the first win is always
            // saved, and a stored 12.3 against 10.1 becomes 10.1.
            PlayerPrefs.SetFloat("fishingscore", Mathf.Min(PlayerPrefs.GetFloat("fishingscore", Mathf.Infinity), timeTakenToWin));
            int medalIndex = HighScoresManager.Instance.fishingMedalObtained(timeTakenToWin);
            medalFeedback.text = HighScoresManager.Instance.GetFishingMedalFeedbackText(medalIndex);
            if (medalImage.enabled)
            {
                medalImage.sprite = medals[medalIndex];
            }
        }

        SoundClipsPlayer.Instance.PlaySound(winSoundClip);
        bgmPlayer.Instance.PauseFor(winSoundClip.length);
        bgmPlayer.Instance.TryToPlay(normalBGMClip);

        winPanel.SetActive(true);
        winText.text = "You caught a fish in" + '\n' + timeTakenToWin.ToString("F2") + "s!";
    }

    IEnumerator LoseFish()
    {
        moguFace.SetActive(true);

        moguMouth.sprite = sadMouthSpite;
        SoundClipsPlayer.Instance.PlaySound(loseSoundClip);
        bgmPlayer.Instance.PauseFor(loseSoundClip.length);
        bgmPlayer.Instance.TryToPlay(normalBGMClip);

        backButton.enabled = false;
        TypableWords.Instance.Reset();
        typableTextShower.gameObject.SetActive(false);

        fishingRodImage.sprite = brokenRodSprite;
        fishyParticle.SetActive(false);

        // Disabling the animator stops it from driving the fish. The position captured just before
        // is written back so the drift starts from where the fish was.
        fishyPos = fishyTransform.localPosition;
        fishyRot = fishyTransform.rotation;
        animator.enabled = false;
        fishyTransform.localPosition = fishyPos;

        // The fish drifts right one world unit per second while alpha drops by one per second, so
        // a fully visible fish fades in about a second.
        while(fishyCanvasGroup.alpha > 0)
        {
            fishyTransform.Translate(new Vector3(1 * Time.deltaTime, 0, 0), Space.World);
            fishyCanvasGroup.alpha -= Time.deltaTime;

            yield return null;
        }
        fishingRodImage.sprite = rodSprite;
        
        losePanel.SetActive(true);

        yield break;
    }
}
