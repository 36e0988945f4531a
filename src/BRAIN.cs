using UnityEngine;

public class BRAIN : MonoBehaviour
{
    public static BRAIN Instance;

    /// <summary>
    /// Keeps one instance. A duplicate destroys its GameObject but still takes over Instance, since
    /// nothing returns after the Destroy call.
    /// </summary>
    private void Awake() {
        if(Instance && Instance != this) {
            Destroy(this.gameObject);
        }
        Instance = this;
    }
}
