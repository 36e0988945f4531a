/*
 * Loads scene "1" in the background from Start but holds back its activation until ChangeScene
 * sets finishAnimation, so the switch waits on the animation rather than on loading. PlayAnimation
 * and PlayAudio start the animators and the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneZeroHandler : MonoBehaviour
{

    [SerializeField]
    private AudioSource audio;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private Animator eyesAnimator;

    [SerializeField]
    private string eyesAngryState;

    private bool finishAnimation;

    void Start()
    {
        StartCoroutine("LoadScene");
    }

    public void PlayAnimation()
    {
        eyesAnimator.Play(eyesAngryState);
        animator.Play("Pressed");
    }

    private IEnumerator LoadScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("1");
        // While activation is held, Unity pauses the load at progress 0.9 and only finishes once
        // this is set true.
        async.allowSceneActivation = false;

        while (!finishAnimation)
        {
            yield return null;
        }

        async.allowSceneActivation = true;

        while (async.progress != 1)
        {
            yield return null;
        }
    }

    public void PlayAudio()
    {
        audio.Play();
    }

    public void ChangeScene()
    {
        finishAnimation = true;
    }



}
