/*
 * Runs a timed harvest minigame. Start shows the difficulty saved in PlayerPrefs, and
 * ToggleDifficulty cycles and saves it. StartGame spends food, loads a word list and starts three
 * coroutines: Progress, which moves the fruit and fills the bar; EnemySpawn; and Dig, which plays
 * the dig sound. Each HitFence lowers health and animates the health bar, and a bar that reaches
 * zero calls Lose. If Progress finishes first it calls Won, which awards fruit and shows medal
 * feedback. Both endings stop every coroutine and call Disappear on each listed fly. The value of
 * difficulty is the index into fruitSprites, spawnInterval, damage and fruitNames.
 */
using NiceJson;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class HarvestManager : MonoBehaviour
{
    [Header("Sprites")]
    public Sprite[] fruitSprites;
    public Sprite[] medals;
    public string[] fruitNames;

    [Header("Difficulty Parameters")]
    public Text beginText;
    /// <summary>
    /// ToggleDifficulty keeps this in 0..2, so each array indexed by it needs at least three
    /// entries.
    /// </summary>
    public int difficulty; //0 = normal, 1 = hard, 2 = extreme
    public Image harvestBagImage;
    public Image fruitInSoilImage;

    [Header("Enemy Parametrs")]
    public float[] spawnInterval;
    public Transform enemyParentTransform;
    public RectTransform[] spawnTransform;
    public GameObject enemyPrefab;
    /// <summary>
    /// SpawnFly adds to this list and RemoveMe removes from it.
    /// </summary>
    public List<FlyLogic> spawnedEnemies;
    /// <summary>
    /// Seconds since the last spawn; StartGame does not reset it.
    /// </summary>
    float spawnTimer;
    public float[] damage; //damage based on difficulty

    [Header("Health Parameters")]
    public float maxHealth;
    public float currentHealth;
    public RectTransform healthbar;
    public Image healthbarImage;
    public Gradient healthbarGradient;
    public float lerpSpeed;
    /// <summary>
    /// Handle of the running health bar animation, so a new hit can stop it before starting
    /// another.
    /// </summary>
    Coroutine lerpCoroutine;

    [Header("Progress Parameters")]
    public Image shovel;
    public Image progressBar;
    public Transform fruitTransform;
    public float fruitMoveDistance;
    public float timeNeededToHarvest;

    [Header("Animator Parameters")]
    public Animator animator;
    public string harvestClip;
    public string runClip;
    public string winClip;

    [Header("Win Parameters")]
    public GameObject GameUIParentObject;
    public GameObject winPanel;
    public Text obtainedFeedbackText;
    public Image obtainedFeedbackImage;
    public Text medalFeedback;
    public Image medalImage;

    [Header("Lose Parameters")]
    public RectTransform moguParent;
    public Transform mainParent;

    [Header("Typable Parameters")]
    string[] wordsStorage;

    [Header("Sound Effect Parameters")]
    public AudioClip normalBGMClip;
    public AudioClip playBGMClip;
    public AudioClip winSoundClip;
    public AudioClip loseSoundClip; //SE
    public AudioClip digSoundEffect;
    public float digInterval;
    public AudioClip flyHitFenceSound;

    [Header("Hunger Parameters")]
    [SerializeField]
    private int consumeAmount;

    public static HarvestManager Instance;

    private void Awake()
    {
        // A later copy destroys itself at once, so the first instance stays in Instance.
        if(Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }


        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        shovel.enabled = false;

        currentHealth = maxHealth;

        // Falls back to 0 when nothing has been saved yet.
        difficulty = PlayerPrefs.GetInt("harvestDifficulty", 0);
        harvestBagImage.sprite = fruitSprites[difficulty];
        fruitInSoilImage.sprite = fruitSprites[difficulty];
        beginText.text = "Tap to begin!" + '\n' + GetDifficultyString();

        progressBar.fillAmount = 0;
    }

    string GetDifficultyString()
    {
        if (difficulty == 0)
        {
            return "Babana - Normal";
        }
        else if (difficulty == 1)
        {
            return "Appie - Hard";
        }
        else
        {
            return "Avocagu - Extreme";
        }
    }

    public string ObtainTypableWord()
    {
        string word = wordsStorage[UnityEngine.Random.Range(0, wordsStorage.Length)];
        // Removes all whitespace, including any '\r' left by splitting CRLF text on '\n'.
        return Regex.Replace(word, @"\s+", string.Empty);
    }

    public void ToggleDifficulty()
    {
        // Cycles 0 → 1 → 2 → 0.
        difficulty = (difficulty + 1) % 3;
        harvestBagImage.sprite = fruitSprites[difficulty];
        fruitInSoilImage.sprite = fruitSprites[difficulty];
        PlayerPrefs.SetInt("harvestDifficulty", difficulty);
        beginText.text = "Tap to begin!" + '\n' + GetDifficultyString();
    }

    public void StartGame()
    {
        // Food is spent when play starts, whatever the outcome.
        MoguStats.Instance.UseFood(consumeAmount);

        bgmPlayer.Instance.TryToPlay(playBGMClip);

        GameUIParentObject.SetActive(true);
        StartCoroutine(Progress());
        StartCoroutine(EnemySpawn());
        StartCoroutine(Dig());

        animator.Play(harvestClip);

        shovel.enabled = true;
        // Difficulty 0 uses the short word list; 1 and 2 use the long one.
        wordsStorage = difficulty == 0 ? Resources.Load<TextAsset>("shortEnglishWords").text.Split('\n') : Resources.Load<TextAsset>("longEnglishWords").text.Split('\n');
    }

    IEnumerator EnemySpawn()
    {
        while (true)
        {
            spawnTimer += Time.deltaTime;

            // Once the timer passes the interval it restarts from 0 and drops the overshoot, so
            // spawns come about one interval plus one frame apart.
            if (spawnTimer > spawnInterval[difficulty])
            {
                spawnTimer = 0;
                SpawnFly();
            }

            yield return null;
        }
    }

    void SpawnFly()
    {
        // X is random between the two spawn points; y and z come from the first point.
        Vector3 pos = new Vector3(Random.Range(spawnTransform[0].position.x, spawnTransform[1].position.x), spawnTransform[0].position.y, spawnTransform[0].position.z);
        GameObject newGo = Instantiate(enemyPrefab, pos, Quaternion.identity, enemyParentTransform);
        newGo.SetActive(true);
        spawnedEnemies.Add(newGo.GetComponent<FlyLogic>());
    }

    public void HitFence()
    {
        SoundClipsPlayer.Instance.PlaySound(flyHitFenceSound);

        // Clamped at 0. For example, maxHealth 100 and damage 30 gives 70, 40, 10, then 0.
        currentHealth = Mathf.Max(0, currentHealth - damage[difficulty]);

        // Stopping the previous animation keeps two animations from writing the bar at once; the
        // new one starts from whatever scale is shown.
        if(lerpCoroutine != null)
        {
            StopCoroutine(lerpCoroutine);
        }
        lerpCoroutine = StartCoroutine(HealthbarLerp());
    }

    IEnumerator HealthbarLerp()
    {
        if (healthbar.localScale.x == 0)
        {
            Lose();
        }

        // The bar goes from its shown scale to the health fraction. t rises by lerpSpeed per
        // second, so lerpSpeed 4 takes about 0.25 s, and the clamped Lerp ends exactly on the
        // target.
        float wantedPercentage = currentHealth / maxHealth;
        float current = healthbar.localScale.x;

        float time = 0;
        while (time < 1)
        {
            time += Time.deltaTime * lerpSpeed;
            healthbar.localScale = new Vector3(Mathf.Lerp(current, wantedPercentage, time), 1, 1);

            // The colour follows the bar's fill fraction along the gradient.
            healthbarImage.color = healthbarGradient.Evaluate(healthbar.localScale.x);
            yield return null;
        }

        // The scale is exactly 0 only when health reached 0, because the clamped Lerp lands
        // exactly on the target.
        if (healthbar.localScale.x == 0)
        {
            Lose();
        }

        lerpCoroutine = null;
        yield break;
    }

    IEnumerator Progress()
    {
        float time = 0;
        // The fruit speed covers fruitMoveDistance in timeNeededToHarvest. For example, 200 units
        // over 20 s is 10 units per second.
        float fruitspeed = fruitMoveDistance / timeNeededToHarvest;
        while (time < timeNeededToHarvest)
        {
            time += Time.deltaTime;
            progressBar.fillAmount = time / timeNeededToHarvest;
            fruitTransform.Translate(0, fruitspeed * Time.deltaTime, 0);
            yield return null;
        }

        // Reached only if Lose has not stopped this coroutine first.
        Won();
        yield break;
    }

    IEnumerator Dig()
    {
        float time = 0;
        while (true)
        {
            time += Time.deltaTime;

            if (time > digInterval)
            {
                time = 0;
                SoundClipsPlayer.Instance.PlaySound(digSoundEffect);
            }

            yield return null;
        }
    }

    void Won()
    {
        SoundClipsPlayer.Instance.PlaySound(winSoundClip);

        bgmPlayer.Instance.PauseFor(winSoundClip.length);
        bgmPlayer.Instance.TryToPlay(normalBGMClip);

        // Also stops the spawner, the dig sound and any health animation, so Lose cannot fire
        // after a win.
        StopAllCoroutines();

        shovel.enabled = false;

        animator.Play(winClip);

        foreach (FlyLogic fl in spawnedEnemies)
        {
            fl.Disappear();
        }

        GameUIParentObject.SetActive(false);

        winPanel.SetActive(true);

        // The integer Range excludes its maximum, so the result is 1, 2 or 3.
        int obtained = UnityEngine.Random.Range(1, 4);
        // The count per fruit is capped at 99, but the total is not. For example, a stored 98 plus
        // 3 saves 99, while totalHarvest still gains 3.
        int amount = Mathf.Min(99, PlayerPrefs.GetInt(fruitNames[difficulty] + "Amount", 0) + obtained);
        PlayerPrefs.SetInt(fruitNames[difficulty] + "Amount", amount);
        PlayerPrefs.SetInt("totalHarvest", PlayerPrefs.GetInt("totalHarvest", 0) + obtained);

        obtainedFeedbackImage.sprite = fruitSprites[difficulty];
        obtainedFeedbackText.text = obtained.ToString();

        int currentTotalHarvest = PlayerPrefs.GetInt("totalHarvest", 0);
        // The medal image shows only from the bronze threshold; medalObtained is then the index
        // into medals.
        medalImage.enabled = currentTotalHarvest >= HighScoresManager.Instance.harvestBronzeMedalNeeded;
        int medalObtained = HighScoresManager.Instance.harvestMedalObtained(currentTotalHarvest);
        medalFeedback.text = HighScoresManager.Instance.GetHarvestMedalFeedbackText(medalObtained);
        if (medalImage.enabled)
        {
            medalImage.sprite = medals[medalObtained];
        }
    }

    void Lose()
    {
        SoundClipsPlayer.Instance.PlaySound(loseSoundClip);
        bgmPlayer.Instance.PauseFor(loseSoundClip.length);
        bgmPlayer.Instance.TryToPlay(normalBGMClip);

        // Moving the character under mainParent and then making it the last sibling draws it on
        // top of the other UI.
        moguParent.SetParent(mainParent);

        // Stops the spawner, the dig sound, Progress (so Won cannot follow) and this health
        // animation.
        StopAllCoroutines();

        foreach (FlyLogic fl in spawnedEnemies)
        {
            fl.Disappear();
        }

        GameUIParentObject.SetActive(false);

        shovel.enabled = false;

        animator.Play(runClip);

        moguParent.SetAsLastSibling();
    }

    /// <summary>
    /// Drops the fly from the list that win and lose iterate over.
    /// </summary>
    public void RemoveMe(FlyLogic fl)
    {
        spawnedEnemies.Remove(fl);
    }
}
