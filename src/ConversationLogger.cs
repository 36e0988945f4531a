/*
 * Builds a chat log by cloning one of two text templates for each message and placing every clone
 * at the same spot. The shared parent then moves upward, so earlier messages scroll away. Start
 * measures the gap between the two templates and the height of one text row, then hides the
 * templates. AddText depends on these measurements, so it must not run before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConversationLogger : MonoBehaviour
{
    public GameObject theirTextPrefab;
    public GameObject ourTextPrefab;
    public Canvas canvas;
    public Transform textParent;

    public float eachStepOffset;
    public float oneRowHeight;
    public float preferredHeight;
    public Vector3 currentLocalPosition;

    [Header("Debug Parameters")]
    [SerializeField]
    private int numberLines = -1;



	public static ConversationLogger Instance;

    /// <summary>
    /// A duplicate destroys its GameObject and returns, so Instance keeps the first one.
    /// </summary>
    void Awake() {
        if(Instance && Instance != this) {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        // The vertical distance between the two templates is the scroll step for each message.
        eachStepOffset = theirTextPrefab.GetComponent<RectTransform>().position.y - ourTextPrefab.GetComponent<RectTransform>().position.y;
        // This is never updated, so every clone appears at the our template's original position
        // and only the parent moves.
        currentLocalPosition = ourTextPrefab.transform.position;

        oneRowHeight = theirTextPrefab.GetComponent<Text>().preferredHeight;

        theirTextPrefab.SetActive(false);
        ourTextPrefab.SetActive(false);
	}

    public void ManualOffset(float offset) {
    }
	
    public Text AddText(SpeechOwner owner, string text) {
        // Theirs uses the "their" template and Ours uses the "our" template.
        GameObject textPrefab = (owner == SpeechOwner.Theirs) ? theirTextPrefab : ourTextPrefab;
        textPrefab = Instantiate(textPrefab, textParent, true);
        textPrefab.transform.position = currentLocalPosition;

        // An empty message becomes the literal NULL, and any other text is trimmed before it is
        // measured.
        text = (text == string.Empty) ? "NULL" : text.Trim();
        Text textComp = textPrefab.GetComponent<Text>();
        textComp.text = text;

        preferredHeight = textComp.preferredHeight;
        // The cast truncates, so a preferred height of 2.5 rows counts as 2 lines.
        numberLines = (int) (textComp.preferredHeight / oneRowHeight);

        //If we need to add manual offset -------------------------------------------------------
        float offsetEachStep = eachStepOffset * 0.6f;

        // The parent moves one full step plus 0.6 of a step for each extra line. A one-line
        // message moves eachStepOffset, and a three-line message moves 2.2 times it.
        textParent.Translate(0f, eachStepOffset + ((numberLines-1) * offsetEachStep), 0f);
        textPrefab.SetActive(true);

        return textComp;
    }
}
