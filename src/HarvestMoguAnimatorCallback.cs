/*
 * Shows the lose panel when FinishedRun is called.
 */
using UnityEngine;

public class HarvestMoguAnimatorCallback : MonoBehaviour
{
    public GameObject losePanel;

    public void FinishedRun()
    {
        losePanel.SetActive(true);
    }

}
