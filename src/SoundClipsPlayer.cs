/*
 * Keeps one audio player alive across scene loads: the first instance becomes Instance and
 * survives loads, and any later copy destroys itself in Awake. It plays sceneChangeClip on each
 * active-scene change and any clip handed to PlaySound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundClipsPlayer : MonoBehaviour
{

    public AudioClip sceneChangeClip;

    private AudioSource audioSource;

    public static SoundClipsPlayer Instance;

    public void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
    }

    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        audioSource.PlayOneShot(sceneChangeClip);
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }

}
