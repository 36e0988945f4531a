/*
 * Drives a face animator with a blink loop. Each Blink coroutine waits a random delay, plays the
 * blink state and then starts the next one. The A key stops the loop and shows the angry state,
 * and S returns to the normal state and restarts blinking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaceManager : MonoBehaviour
{
    [SerializeField]
    private float minRandomTimeBlink;
    [SerializeField]
    private float maxRandomTimeBlink;
    [SerializeField]
    private Animator faceAnimator;
    [SerializeField]
    private string normalAnimatorStateName;
    [SerializeField]
    private string blinkAnimatorStateName;
    [SerializeField]
    private string angryAnimatorStateName;

    private void Start() {
        // Started by name so that StopCoroutine with the same string can halt it.
        StartCoroutine("Blink", Random.Range(minRandomTimeBlink, maxRandomTimeBlink));
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.A)) { //A
            GetAngry();
        }
        if (Input.GetKeyDown(KeyCode.S)) { //S
            ResumeBlinking();
        }
    }

    private void GetAngry() {
        StopCoroutine("Blink");
        faceAnimator.Play(angryAnimatorStateName);
    }

    private void ResumeBlinking() {
        faceAnimator.Play(normalAnimatorStateName);
        // Stops any waiting blink first, so restarting leaves only one chain running.
        StopCoroutine("Blink");
        StartCoroutine("Blink", Random.Range(minRandomTimeBlink, maxRandomTimeBlink));
    }

    private IEnumerator Blink(float countdownToNextBlink) {
		
		yield return new WaitForSeconds(countdownToNextBlink);
		
		faceAnimator.Play(blinkAnimatorStateName);

        // Each blink schedules the next one as a new coroutine with a fresh random delay.
        StartCoroutine("Blink", Random.Range(minRandomTimeBlink, maxRandomTimeBlink));
	}
	
}
