/*
 * Adds pointer down, up and exit entries to this key's EventTrigger at run time. Each event is
 * forwarded, with the key's GameObject or inputValue, to the scene's KeyboardTouchFeedback and to
 * Keyboard.Instance. Start needs an EventTrigger on the same GameObject. Each forward is skipped
 * when its target was not found, so either receiver may be absent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KeyboardSingleInputDelegate : MonoBehaviour
{
    [SerializeField] private string inputValue;
    private Keyboard keyboardInstance;
    private KeyboardTouchFeedback keyboardTouchManager;

    void Start()
    {
        // PointerOnKey-related.
        EventTrigger Trigger = GetComponent<EventTrigger>();
        
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerDown;
        // EventTrigger passes BaseEventData, which is cast here to the PointerEventData that
        // pointer events supply.
        entry1.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data); });
        Trigger.triggers.Add(entry1);
        
        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerUp;
        entry2.callback.AddListener((data) => { OnPointerUpDelegate((PointerEventData)data); });
        Trigger.triggers.Add(entry2);
        
        EventTrigger.Entry entry3 = new EventTrigger.Entry();
        entry3.eventID = EventTriggerType.PointerExit;
        entry3.callback.AddListener((data) => { OnPointerExitDelegate((PointerEventData)data); });
        Trigger.triggers.Add(entry3);

        // Both targets are looked up only once, here, so one that appears later is not picked up.
        keyboardInstance = Keyboard.Instance;
        keyboardTouchManager = FindObjectOfType<KeyboardTouchFeedback>();
    }
    public void OnPointerDownDelegate(PointerEventData data)
    {
        if(keyboardTouchManager!=null)
            keyboardTouchManager.FingerDownOnKey(this.gameObject);
        if(keyboardInstance != null)
            keyboardInstance.FingerDownOnKey(inputValue);
 
    }
    public void OnPointerUpDelegate(PointerEventData data)
    {
        if(keyboardTouchManager!=null)
            keyboardTouchManager.FingerUpOnSameKey(this.gameObject);
        if(keyboardInstance != null)
            keyboardInstance.FingerUpOnKey(inputValue);
    }
    /// <summary>
    /// Leaving the key hides the press popup, just as lifting the finger does.
    /// </summary>
    public void OnPointerExitDelegate(PointerEventData data)
    {
        if(keyboardTouchManager!=null)
            keyboardTouchManager.FingerExitKey();
        if(keyboardInstance != null)
            keyboardInstance.FingerExitKey();
    }
}
