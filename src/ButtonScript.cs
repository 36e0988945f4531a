/*
 * Gives UI buttons handlers that play a click sound and pass back or scene-change requests to the
 * scene manager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{

    public AudioClip buttonPress;
    private AudioSource audioSource;

    private void Start() {
        // Needs an object tagged SFXPlayer that has an AudioSource, and the sound handler depends
        // on this lookup having run.
        audioSource = GameObject.FindGameObjectWithTag("SFXPlayer").GetComponent<AudioSource>();
    }

    public void butonPressSound() {
        audioSource.PlayOneShot(buttonPress);
    }

    public void BackButton() {
        MySceneManager.Instance.BackButton(true);
    }

    public void ChangeScene(int index) {
        MySceneManager.Instance.LoadScene(index);
    }

}
