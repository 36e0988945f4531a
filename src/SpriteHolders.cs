/*
 * Serves as a persistent, single-instance catalog of the colors, sprites and sizes used to build a
 * character, read through static methods that go through Instance. Later copies destroy themselves
 * in Awake. The Size methods give each list's count and the get methods index into it, throwing
 * when out of range. GetBodySize and GetFaceSize rely on base values set in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteHolders : MonoBehaviour
{

    [SerializeField]
    private List<NamedColor> bodyColorList;

    [SerializeField]
    private List<NamedColor> faceColorList;

    [SerializeField]
    private List<NamedSprite> faceTypeList;

    [SerializeField]
    private List<NamedSprite> eyesTypeList;

    [SerializeField]
    private List<NamedSprite> mouthTypeList;

    private Vector3 initialFaceSize;

    private Vector2 initialBodySize;

    private Vector2 normalizedBodyScale;

    [SerializeField]
    private float bodyScaleFactor;

    public static SpriteHolders Instance;

    void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        initialFaceSize = new Vector3(0.85f, 0.85f, 0.85f);
        initialBodySize = new Vector2(319.308f, 297f);
        // A unit vector pointing along the base body size, so adding multiples of it keeps the
        // width-to-height ratio unchanged.
        normalizedBodyScale = initialBodySize.normalized;
    }

    /// <summary>
    /// Grows the body along its own direction: with bodyScaleFactor 10 and value 1, about (7.32,
    /// 6.81) is added to (319.308, 297).
    /// </summary>
    public static Vector2 GetBodySize(float value)
    {
        return Instance.initialBodySize + ((Instance.normalizedBodyScale * Instance.bodyScaleFactor) * value);
    }

    public static Vector3 GetFaceSize(float value)
    {
        return Instance.initialFaceSize + (Vector3.one * value);
    }

    public static int BodyColorSize()
    {
        return Instance.bodyColorList.Count;
    }

    public static int FaceColorSize()
    {
        return Instance.faceColorList.Count;
    }

    public static int FaceTypeSize()
    {
        return Instance.faceTypeList.Count;
    }

    public static int EyesTypeSize()
    {
        return Instance.eyesTypeList.Count;
    }

    public static int MouthTypeSize()
    {
        return Instance.mouthTypeList.Count;
    }

    public static NamedColor getBodyColor(int index)
    {
        return Instance.bodyColorList[index];
    }

    public static NamedColor getFaceColor(int index)
    {
        return Instance.faceColorList[index];
    }

    public static NamedSprite getFaceType(int index)
    {
        return Instance.faceTypeList[index];
    }

    public static NamedSprite getEyesType(int index)
    {
        return Instance.eyesTypeList[index];
    }

    public static NamedSprite getMouthType(int index)
    {
        return Instance.mouthTypeList[index];
    }


}
