/*
 * Shows a popup over the pressed key with that key's label text, and hides it again when the
 * finger lifts or leaves. The popup starts hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KeyboardTouchFeedback : MonoBehaviour
{
    [SerializeField] private GameObject touchFeedbackGameObject;
    [SerializeField] private Text touchFeedbackText;
    GameObject heldGameObject;


    void Awake()
    {
    }
    void Start()
    {
        touchFeedbackGameObject.SetActive(false);
    }
    public void FingerDownOnKey(GameObject keyPressed)
    {
        heldGameObject = keyPressed;
        // Takes the first Text found on the key or its children.
        touchFeedbackText.text = keyPressed.GetComponentInChildren<Text>().text;
        touchFeedbackGameObject.SetActive(true);
        touchFeedbackGameObject.transform.position = keyPressed.transform.position;

    }
    public void FingerExitKey()
    {
        heldGameObject = null;
        touchFeedbackGameObject.SetActive(false);
    }
    public void FingerUpOnSameKey(GameObject keyLeft)
    {
        FingerExitKey();
    }

}
