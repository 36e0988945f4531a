/*
 * Swings the object back and forth about one chosen axis, following a sine wave centred on its
 * starting orientation.
 */
using UnityEngine;

public class KeepRotating : MonoBehaviour
{
    private Transform transform;

    [Header("Rotation Parameters")]
    public float rotationStrength;
    public float rotationSpeed;
    private Vector3 baseRotation;

    [System.Serializable]
    public enum Axis {x, y, z };

    public Axis rotationAxis;

    private float valueHolder;

    // Use this for initialization
    void Start()
    {
        transform = GetComponent<Transform>();

        // The starting angles are captured once, so each frame sets an offset from them instead of
        // adding to the last one.
        baseRotation = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled real time keeps the swing going when timeScale is 0. With strength 10 and speed
        // 2, the angle swings ±10 degrees over a cycle of about 3.14 s.
        valueHolder = Mathf.Sin(Time.realtimeSinceStartup * rotationSpeed) * rotationStrength;
        transform.eulerAngles = baseRotation + new Vector3((rotationAxis == Axis.x) ? valueHolder : 0, (rotationAxis == Axis.y) ? valueHolder : 0, (rotationAxis == Axis.z) ? valueHolder : 0);
    }
}
