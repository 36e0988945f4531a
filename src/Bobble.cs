/*
 * Plays the configured animator state every time the object is enabled, and records the object's
 * starting world position in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bobble : MonoBehaviour {
	public Image bobbleImage;
	Transform transform;
	Vector3 originalPosition;

	public Animator animator;
	public string bobbleState;


    private void OnEnable() {
        animator.Play(bobbleState);
    }

    // Use this for initialization
    void Start () {
		transform = GetComponent<Transform> ();
		originalPosition = transform.position;
	}

}
