using UnityEngine;

public class BRAIN : MonoBehaviour
{
    public static BRAIN Instance;

    /// <summary>
    /// Keeps one instance. A duplicate destroys its GameObject and returns, so Instance keeps the
    /// first one.
    /// </summary>
    private void Awake() {
        if(Instance && Instance != this) {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }
}
