/*
 * Passes animation events on to the linked FishingEvent, either starting it or reporting a win.
 */
using UnityEngine;

public class FishAnimatorEvent : MonoBehaviour
{
    public FishingEvent fishEventManager;

    public void StartFishingEvent() {
        fishEventManager.StartEvent();
    }

    public void WinFishingEvent() {
        fishEventManager.Won();
    }
}
