/*
 * Every frame, sizes self to sizeToFollowRect's rect plus padding, and moves it onto
 * positionFollower when one is set. MatchSizeOnce waits for the end of the frame, after layout has
 * set the followed size, before sizing and activating both objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchSize : MonoBehaviour
{
    public RectTransform self;
    public RectTransform sizeToFollowRect;
    public Vector2 padding;

    public RectTransform positionFollower;
    public void MatchSizeOnce()
    {
        StartCoroutine(Match());
    }
    void Update()
    {
        if(positionFollower != null)
        {
            self.transform.position = positionFollower.transform.position;
        }

        self.sizeDelta = sizeToFollowRect.rect.size + padding;
    }

    IEnumerator Match()
    {
        yield return new WaitForEndOfFrame();
        self.sizeDelta = sizeToFollowRect.rect.size + padding;
        sizeToFollowRect.gameObject.SetActive(true);
        self.gameObject.SetActive(true);

    }
}
