/*
 * Swaps the eye and mouth sprites between the chewing look and the done-chewing look. It also
 * keeps FeedHandler.Instance.chewingAnimationPlaying in step: StartEating sets the flag and
 * EndEating clears it. FinishedChewing only changes the sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMoguAnimatorCallback : MonoBehaviour
{
    [Header("Eating Parameters")]
    [SerializeField] Image moguEyeImage;
    [SerializeField] Sprite chewingEyes;
    [SerializeField] Sprite doneChewingEyes;
    
    [SerializeField] Image moguMouthImage;
    [SerializeField] Sprite chewingMouth;
    [SerializeField] Sprite doneChewingMouth; 

    public void StartEating()
    {
        //change the graphics to chewing mode
        moguEyeImage.sprite = chewingEyes;
        moguMouthImage.sprite = chewingMouth;
        FeedHandler.Instance.chewingAnimationPlaying = true;
    }
    public void FinishedChewing()
    {
        //change the graphics to more happy
        moguEyeImage.sprite = doneChewingEyes;
        moguMouthImage.sprite = doneChewingMouth;
    }
    public void EndEating()
    {
        FeedHandler.Instance.chewingAnimationPlaying = false;
    }
}
