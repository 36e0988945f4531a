/*
 * Pats Mogu while the pointer rests over it. Entering swaps in the pat animation and pat eye and
 * mouth sprites, then starts a timer coroutine that raises happiness in MoguStats every timeNeeded
 * seconds and refreshes the feedback text. Exiting stops that coroutine and returns to the default
 * animation, with the patting flag linking the two pointer handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MoguPat : MonoBehaviour
{
    [SerializeField]
    private Animator moguAnimator = null;
    [SerializeField]
    private string moguPat;
    [SerializeField]
    private string moguDefault;
    private bool patting = false;

    [Header("Pat Parameters")]
    public Sprite patEyes;
    public Sprite patMouth;
    public Image moguEyes;
    public Image moguMouth;

    [Header("Happiness Affect Parameters")]
    public int valueToIncrease;
    public float timeNeeded;    // in seconds

    [Header("Feedback")]
    public Text moguHappinessText;

    void Start()
    {
        patting = false;
        moguHappinessText.text = MoguStats.Instance.GetHappinessState();
    }

    /// <summary>
    /// Checks that food is not being held and that the chewing animation is not playing
    /// </summary>
    public void PointerEnter()
    {
        if (!FeedHandler.Instance.Holding() && !FeedHandler.Instance.chewingAnimationPlaying)
        {
            moguAnimator.Play(moguPat);
            moguMouth.sprite = patMouth;
            moguEyes.sprite = patEyes;
            patting = true;
            StartCoroutine("PET");
        }
    }

    public void PointerExit()
    {
        // Only undoes a pat that PointerEnter actually started, so leaving after an enter that was
        // blocked by held food or chewing does nothing.
        if (patting)
        {
            moguAnimator.Play(moguDefault);
            patting = false;
            // Without this, PET keeps running and happiness keeps rising after the pointer has
            // left.
            StopAllCoroutines();
            GetComponent<Customiser>().LoadMoguSprite();
        }
    }

    IEnumerator PET()
    {
        float time = timeNeeded;
        while (true)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                // Adding rather than resetting keeps the overshoot: with timeNeeded 2 and time at
                // -0.1, the next increase comes 1.9 seconds later.
                time += timeNeeded;
                MoguStats.Instance.AffectHappiness(valueToIncrease);
                moguHappinessText.text = MoguStats.Instance.GetHappinessState();
            }

            yield return null;
        }
    }
}
