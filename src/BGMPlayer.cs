using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*******
   This class takes care of playing the background music for the game
   It is instantiated on a game object, which can be replaced to not carry over the sound from level to level.
 ********/
public class bgmPlayer : MonoBehaviour
{
    //clip it is currently playing back, to avoid playing the same clip twice
    private AudioClip currentClip;
    //the AudioSource associated with this object
    private AudioSource bgmAudioSource;
    //singleton reference
    public static bgmPlayer Instance;

    public void Awake()
    {
        // The persisting player wins, so the music continues across scene loads.
        if (bgmPlayer.Instance != null)
        {
            GameObject.DestroyImmediate(this.gameObject);
            return;
        }
        bgmPlayer.Instance = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    //initialises the object
    void Start()
    {
        // Requires an AudioSource on the same GameObject.
        this.bgmAudioSource = this.GetComponent<AudioSource>();
        this.currentClip = null;
    }

    /* Play the given clip if it isn't already playing. Starts playing over from the start of the track */
    public void TryToPlay(AudioClip clip)
    {

        //If this is a brand new AudioClip
        if (clip != this.currentClip)
        {
            // Clips are compared by reference; passing the same clip keeps its position, while a
            // new clip starts from the beginning.
            this.currentClip = clip;
            this.bgmAudioSource.clip = clip;
            this.bgmAudioSource.Play();
        }
    }

    /* Pauses the currently playing song for the given number of seconds */
    public void PauseFor(float seconds)
    {
        // Muted rather than paused, so the track position keeps advancing.
        this.bgmAudioSource.volume = 0;
        // Each call starts its own coroutine, so with overlapping calls the volume returns when
        // the first of them ends.
        this.StartCoroutine(this.Unpause(seconds));
    }

    /* Coroutine for unpausing the currently playing song after the given number of seconds */
    IEnumerator Unpause(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Debug.Log("Unpaused");
        // Always restores full volume, whatever the volume was before.
        this.bgmAudioSource.volume = 1;
    }
}
