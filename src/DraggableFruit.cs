/*
 * Adds a pointer-down listener to this object's EventTrigger in Start. A press starts a drag in
 * FeedHandler only if at least one fruit of this type is stored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableFruit : MonoBehaviour
{
    [SerializeField]
    private Fruit myType;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an EventTrigger component on the same object.
        EventTrigger trigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { AttemptDragFoodDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);
    }

    private void AttemptDragFoodDelegate(PointerEventData data)
    {
        if (FeedHandler.Instance.hasFoodOfType(myType))
        {
            FeedHandler.Instance.DragFood(myType);
        }
    }
}
