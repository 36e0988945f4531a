/*
 * On Start, calls Initiate on the ITrackableWord component of the referenced holder.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour
{
    [SerializeField] private GameObject SplashTrackableScriptHolder;
    void Start()
    {
        SplashTrackableScriptHolder.GetComponent<ITrackableWord>().Initiate();
    }
}
