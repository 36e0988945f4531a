using UnityEngine;

// Small audio player for fishing event;
public class FishingSoundPlayer : MonoBehaviour
{
	public AudioClip bobbleSound;
	public AudioClip mistakeSound;
	public AudioClip[] splashSound;
	AudioSource audioSource;
	// Start is called before the first frame update
	void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    //audio functions
    public void PlayBobbleSound()
    {
        audioSource.PlayOneShot(bobbleSound);
    }
    public void PlaySplashSound()
    {
        // Picks a random splash clip. The integer Random.Range excludes Length, so any index is
        // valid, but an empty array throws.
        audioSource.PlayOneShot(splashSound[Random.Range(0, splashSound.Length)]);
    }
    public void PlayMistakeSound()
    {
        audioSource.PlayOneShot(mistakeSound);
    }
}
