using UnityEngine;

public class FishingLine : MonoBehaviour
{
    private LineRenderer fishingLine;
    private Transform transform;
    public Transform fishtransform;

    // Start is called before the first frame update
    void Start()
    {
        transform = GetComponent<Transform>();
        fishingLine = GetComponent<LineRenderer>();
        fishingLine.numPositions = 2;
    }

    // Update is called once per frame
    void Update()
    {
        // Redrawn every frame so the line tracks the fish while it is animated or moved.
        fishingLine.SetPositions(new Vector3[2] {transform.position,fishtransform.position});
    }
}
