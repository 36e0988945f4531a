/*
 * Drives a flying word target. On enable it registers a word from HarvestManager with
 * TypableWords, glides vertically to the destination's height, then hits the fence at a fixed
 * interval. Typing the whole word plays a sound and unregisters the word. It then stops moving and
 * hitting, fades out, removes itself from HarvestManager and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FlyLogic : MonoBehaviour, ITrackableWord
{
    [Header("Trackable Parameters")]
    [SerializeField] private Text typeText;
    [SerializeField] private Color typedWordColor;
    [SerializeField] private Color untypedWordColor;
    private WordToTrack myTrackableWord;
    [SerializeField] private MatchSize matchSize;

    [Header("Params")]
    private RectTransform transform;
    [SerializeField]
    public RectTransform destinationTransform;
    [SerializeField]
    public float timeToTravel;
    [SerializeField]
    public float hitInterval;

    [Header("Disappearance Parmeters")]
    [SerializeField]
    public AudioClip deadSoundClip;
    [SerializeField]
    public float disappearSpeed;
    [SerializeField]
    public CanvasGroup canvasgroup;

    [Header("Feedback Parameters")]
    [SerializeField] private AudioClip wrongAudioClip;

    private TypableWords typableWordsInstance;

    void OnEnable()
    {
        typableWordsInstance = TypableWords.Instance;
        if (typableWordsInstance == null)
        {
            throw new UnityException("No TypableWords instance");
        }

        // The word must exist and typableWordsInstance must be set before Initiate uses both.
        myTrackableWord = new WordToTrack(this, HarvestManager.Instance.ObtainTypableWord(), typedWordColor, untypedWordColor);
        Initiate();

        // transform is cached before Move starts, because Move reads it immediately.
        transform = GetComponent<RectTransform>();
        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        float time = 0;
        Vector3 start = transform.position;
        // Only y changes; x and z stay at the start position.
        Vector3 destination = new Vector3(start.x, destinationTransform.position.y, start.z);
        while (time < timeToTravel)
        {
            time += Time.deltaTime;
            
            // Progress is elapsed time over timeToTravel, so with 2 seconds the fly is halfway
            // after one. Lerp clamps the final overshoot to the destination.
            transform.position = Vector3.Lerp(start, destination, time / timeToTravel);

            yield return null;
        }

        StartCoroutine(Hit());

        yield break;
    }

    IEnumerator Hit()
    {
        // Starting the timer at hitInterval makes the first hit land on arrival, then one every
        // hitInterval seconds.
        float time = hitInterval;
        while (true)
        {
            if(time >= hitInterval)
            {
                time = 0;
                HarvestManager.Instance.HitFence(); // hit fence
            }

            time += Time.deltaTime;

            yield return null;
        }
    }

    public void Disappear()
    {
        // Does nothing once the component is inactive, disabled or destroyed, because
        // StartCoroutine below needs an active, enabled component.
        if(!isActiveAndEnabled || this == null)
        {
            return;
        }

        TypableWords.Instance.RemoveWord(myTrackableWord);
        // Stopping all coroutines ends Move and Hit, so the fence is not hit while fading.
        StopAllCoroutines();
        StartCoroutine(DisappearCoroutine());
    }

    IEnumerator DisappearCoroutine()
    {
        while(canvasgroup.alpha > 0)
        {
            // Alpha falls by disappearSpeed per second, so a speed of 2 fades a fully visible fly
            // in half a second.
            canvasgroup.alpha -= Time.deltaTime * disappearSpeed;
            yield return null;
        }

        HarvestManager.Instance.RemoveMe(this);
        Destroy(gameObject);

        yield break;
    }

    public void Initiate()
    {
        typeText.text = myTrackableWord.getRichTextWord(false);
        typableWordsInstance.AddWordToList(myTrackableWord);
        matchSize.MatchSizeOnce();
    }

    //do stuff when player types a correct letter
    public void OnCorrectLetter(bool complete)
    {
        if (typeText != null)
            typeText.text = myTrackableWord.getRichTextWord(complete);

        if (complete)
        {
            SoundClipsPlayer.Instance.PlaySound(deadSoundClip);
            typableWordsInstance.RemoveWord(myTrackableWord);
            Disappear();
        }
    }

    //do stuff when player hits wrong letter
    public void OnWrongLetter()
    {
        SoundClipsPlayer.Instance.PlaySound(wrongAudioClip);
        if (typeText != null)
            typeText.text = myTrackableWord.getRichTextWord(false);
    }
}
