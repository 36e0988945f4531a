/*
 * Runs the feeding screen. It shows how many of each fruit are stored in PlayerPrefs, slides the
 * fruit panel in and out, and shows a dragged fruit image. Feed uses up one of the dragged fruit,
 * plays an eating sound and the chew animation, and passes that fruit's food value to MoguStats.
 * The fruit lists are indexed by the Fruit enum's integer value, so they must follow the enum's
 * order. DragFood must run before Feed, because Feed uses the last dragged type.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class FeedHandler : MonoBehaviour
{
    [Header("Sound Parmeters")]
    [SerializeField]
    private AudioClip[] eatingClips;

    [Header("Food Information Parameters")]
    [SerializeField]
    private List<Image> fruitImages;
    [SerializeField]
    private List<Text> fruitCounterText;
    [SerializeField]
    private List<Sprite> fruitSprites;

    /// <summary>
    /// Food value for each fruit, indexed by the Fruit enum value.
    /// </summary>
    [SerializeField]
    private List<int> foodValues;
    [SerializeField]
    private Color disabledColor;

    [Header("Feed Panel Transition Parameters")]
    [SerializeField]
    private CanvasGroup feedCanvasGroup;
    [SerializeField]
    private Text feedButtonText;
    [SerializeField]
    private RectTransform hideAnchor;
    [SerializeField]
    private RectTransform showAnchor;
    [SerializeField]
    private RectTransform fruitsParentRectTransform;
    [SerializeField]
    private float lerpSpeed;
    /// <summary>
    /// Keeps the running slide so that a new toggle can stop it before starting another.
    /// </summary>
    Coroutine movePanelCoroutine;
    private bool currentlyShowing;

    [Header("Feed Drag Parameters")]
    [SerializeField]
    private Image draggedFruitImage;
    private Fruit draggedFruit;

    [Header("Feedback Parameters")]
    [SerializeField]
    private Text hungerFeedbackText;
    [SerializeField]
    private Image stuffedCrossImage;
    [SerializeField]
    private Image moguMouth;
    [SerializeField]
    private Sprite sadMouthSprite;
    [SerializeField]
    private Animator moguAnimator;
    [SerializeField]
    private string moguChewAnimationName;
    public bool chewingAnimationPlaying = false;

	public static FeedHandler Instance;

	/// <summary>
	/// Any later instance destroys itself at once, so Instance keeps the first one.
	/// </summary>
	void Awake(){
        if(Instance != null){
            DestroyImmediate(gameObject);
            return; //solves Awake getting called twice
        }

        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        currentlyShowing = false;
        LoadFoodInformation();


        hungerFeedbackText.text = MoguStats.Instance.GetHungerState();
        // Shows the sad mouth if the character is too hungry when the screen loads.
        if(MoguStats.Instance.IsTooHungry()) {
            moguMouth.sprite = sadMouthSprite;
        }
        stuffedCrossImage.enabled = MoguStats.Instance.IsStuffed();

    }

    void Update() {

    }

    public void ShowFoods() {
        // Each call switches between showing and hiding and relabels the button to match.
        currentlyShowing = !currentlyShowing;
        feedButtonText.text = currentlyShowing ? "Hide" : "Feed!";

        if (movePanelCoroutine != null)
        {
            StopCoroutine(movePanelCoroutine);
        }
        movePanelCoroutine = StartCoroutine(MovePanel(currentlyShowing));
        // The panel only catches pointer input while it is shown.
        feedCanvasGroup.blocksRaycasts = currentlyShowing;
    }

    IEnumerator MovePanel(bool show)
    {
        float time = 0;
        // time reaches 1 after about 1/lerpSpeed seconds. Lerping from the current position each
        // frame eases toward the anchor, and the last frame lands on it, so lerpSpeed 2 finishes
        // in about half a second.
        while (time < 1)
        {
            time += Time.deltaTime * lerpSpeed;
            fruitsParentRectTransform.localPosition = Vector3.Lerp(fruitsParentRectTransform.localPosition, show ? showAnchor.localPosition : hideAnchor.localPosition, time);
            yield return null;
        }
        movePanelCoroutine = null;
    }

    public void LoadFoodInformation() {
        // Needs one counter text and one image for each enum name, in enum order.
        string[] fruitNames = System.Enum.GetNames(typeof(Fruit));
        int counter = 0;
        for(int i = 0; i < fruitNames.Length; i++) {
            // Counts are stored under the enum name followed by Amount, and a missing key counts
            // as zero.
            counter = PlayerPrefs.GetInt(fruitNames[i] + "Amount", 0);
            fruitCounterText[i].text = counter.ToString();
            // Fruits with a count of zero are tinted disabledColor, and the rest show in plain
            // white.
            fruitImages[i].color = (counter == 0) ? disabledColor : Color.white;
        }
    }

    public bool hasFoodOfType(Fruit type)
    {
        return PlayerPrefs.GetInt(System.Enum.GetName(typeof(Fruit), type) + "Amount", 0) > 0;
    }

    public void DragFood(Fruit type)
    {
        draggedFruit = type;
        draggedFruitImage.gameObject.SetActive(true);
        // The sprite is chosen by the enum's integer value.
        draggedFruitImage.sprite = fruitSprites[(int)type];        
    }

    public void StopDragging() {
        draggedFruitImage.gameObject.SetActive(false);
    }

    public bool Holding() {
        // Holding depends only on whether the drag image is active, so StopDragging ends it.
        return draggedFruitImage.gameObject.activeInHierarchy;
    }

    public void Feed() {
        //Eating sound
        SoundClipsPlayer.Instance.PlaySound(eatingClips[Random.Range(0, eatingClips.Length)]);

        moguAnimator.Play(moguChewAnimationName);

        //change stats
        string fruitName = System.Enum.GetName(typeof(Fruit), draggedFruit) + "Amount";
        // Lowers the stored count by one. If the key is missing, the default 1 makes the result 0.
        PlayerPrefs.SetInt(fruitName, PlayerPrefs.GetInt(fruitName, 1) - 1);
        // Refreshes the counters and tints after the change.
        LoadFoodInformation();

        // The food value is looked up by the dragged fruit's enum value, and the feedback is then
        // refreshed from the updated stats.
        MoguStats.Instance.AddFood(foodValues[(int)draggedFruit]);
        hungerFeedbackText.text = MoguStats.Instance.GetHungerState();
        stuffedCrossImage.enabled = MoguStats.Instance.IsStuffed();
    }
}
