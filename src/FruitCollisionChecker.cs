using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Follows the pointer while food is dragged and checks for collisions with edible objects.
// Result: It shows the "can eat" feedback and feeds when let go over an edible object.
public class FruitCollisionChecker : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited transform property so the cached component from Awake is used on every
    /// frame.
    /// </summary>
    private new Transform transform;

    [Header("Edible Feedback Parameters")]

    public CanvasGroup CanEatCanvasGroup;
    public float appearLerpSpeed;
    private bool canEatWhenLetGo;
    private Coroutine canEatFadeInCoroutine;
    private Vector3 followPos;
    private Image myImage;

    private void Awake()
    {
        // Reference other components
        transform = GetComponent<Transform>();
        myImage = GetComponent<Image>();

        // Don't display until in use
        myImage.enabled = false;
    }

    private void OnEnable()
    {
        canEatWhenLetGo = false;

        if (FeedHandler.Instance != null)
        {
            if (FollowMouse())
            {
                myImage.enabled = true;
            }
        }
    }

    private void OnDisable()
    {
        CanEatCanvasGroup.alpha = 0f;
    }

    private void Update()
    {
        FollowMouse();
    }

    // Crude, but basically just finds the position of the mouse on the screen
    // and moves the object there while the pointer is held down
    private bool FollowMouse()
    {
        // Release is checked before the held state, so letting go over food feeds rather than just
        // stopping the drag.
        if (Input.GetMouseButtonUp(0) && canEatWhenLetGo)
        {
            if (!MoguStats.Instance.IsStuffed() && !FeedHandler.Instance.chewingAnimationPlaying) // No eating when stuffed or animating.
            {
                FeedHandler.Instance.Feed();
            }
            // Returns false even when feeding is refused, so a full or chewing pet still ends the
            // drag.
            return false;
        }
        else if (!Input.GetMouseButton(0) && Input.touchCount == 0)
        {
            FeedHandler.Instance.StopDragging();
            return false;
        }

        followPos = Input.mousePosition;
        // Keeps the marker's own depth, since mouse position has z of 0.
        followPos.z = transform.position.z;
        transform.position = followPos;

        return true;
    }

    // Fires on Trigger collision
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only responds to objects with edible tag
        if (!col.CompareTag("Edible"))
        {
            return;
        }

        canEatWhenLetGo = true;
        if (canEatFadeInCoroutine != null)
        {
            // Restart any fade-in that is still running
            StopCoroutine(canEatFadeInCoroutine);
        }
        canEatFadeInCoroutine = StartCoroutine(EatCanvasFadeIn());
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // Only responds to objects with proper tag
        if (!col.CompareTag("Edible"))
        {
            return;
        }

        canEatWhenLetGo = false;
        if (canEatFadeInCoroutine != null)
        {
            StopCoroutine(canEatFadeInCoroutine);
            canEatFadeInCoroutine = null;
        }
        CanEatCanvasGroup.alpha = 0f;
    }

    // Fades the "can eat" canvas group in towards full opacity.
    private IEnumerator EatCanvasFadeIn()
    {
        float time = 0f;

        while (time < 1f)
        {
            time += appearLerpSpeed * Time.deltaTime;

            // Lerps from the current alpha, so a restarted fade continues from where the last one
            // left it. With speed 2 the loop ends after about half a second.
            CanEatCanvasGroup.alpha = Mathf.Lerp(CanEatCanvasGroup.alpha, 1f, time);

            yield return null;
        }

        // Cleared so the exit handler won't stop a finished coroutine.
        canEatFadeInCoroutine = null;
    }
}
