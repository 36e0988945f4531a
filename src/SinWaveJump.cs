using System.Collections.Generic;
using UnityEngine;

public class SinWaveJump : MonoBehaviour
{

    public List<RectTransform> transformsToJump;

    public float speed;

    //how much each transform is going to jump
    public float height;

    //how out of phase each transform is going to be
    public float interval;

    private List<Vector3> initialTransforms;

    private float sinHolder;

    void OnEnable()
    {
        // Recorded once, so a hop cut short by disabling is not taken as the rest position.
        if (initialTransforms != null) return;
        initialTransforms = new List<Vector3>();
        foreach (Transform transform in transformsToJump)
        {
            initialTransforms.Add(transform.localPosition);
        }
    }

    void Update()
    {
        for (int i = 0; i < transformsToJump.Count; i++)
        {
            // interval * i shifts each item's phase, so with interval 0.5 the third item runs one
            // radian ahead of the first.
            sinHolder = Mathf.Sin(Time.time * speed + (interval * i)) * height;
            // Negative halves of the wave are clamped to zero, so items only rise above their
            // start position and rest there between hops.
            transformsToJump[i].localPosition = initialTransforms[i] + (sinHolder > 0 ? new Vector3(0f, sinHolder, 0f) : Vector3.zero);
        }
    }

}
