/*
 * Freezes game time while this object is enabled and resumes it on disable.
 */
using UnityEngine;

public class BackPanel : MonoBehaviour
{
    private void OnEnable() {
        Time.timeScale = 0;
    }

    private void OnDisable() {
        Time.timeScale = 1;
    }
}
