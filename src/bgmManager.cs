using UnityEngine;
using UnityEngine.UI;

/********************

Plays a sound on Start()

********************/
public class bgmManager : MonoBehaviour
{
    //Sound to play
    public AudioClip bgmClip;

    void Start()
    {
        // Needs a bgmPlayer in a loaded scene; passing the clip already playing does not restart
        // it.
        FindObjectOfType<bgmPlayer>().TryToPlay(this.bgmClip);
    }
}
