/*
 * Rebuilds the saved character look from PlayerPrefs. It sets the body's size and colour and the
 * face's scale, colour and height, and it picks the face, eyes and mouth sprites through
 * SpriteHolders. A missing key falls back to the default given in each read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Customiser : MonoBehaviour
{
    public RectTransform bodyRectTransform;
    public RectTransform faceRectTransform;

    public RectTransform upperFacePosition;
    public RectTransform lowerFacePosition;

    public Image body;
    public Image face;
    public Image eyes;
    public Image mouth;

    private void Start()
    {
        LoadMoguSprite();
    }

    public void LoadMoguSprite()
    {
        bodyRectTransform.sizeDelta = SpriteHolders.GetBodySize(PlayerPrefs.GetFloat("bodySizeValue", 0.5f));
        body.color = SpriteHolders.getBodyColor(PlayerPrefs.GetInt("bodyColor", 0)).color;

        faceRectTransform.localScale = SpriteHolders.GetFaceSize(PlayerPrefs.GetFloat("faceSizeValue", 0.2f));


        // Interpolates between the two anchor heights by the saved fraction: 0 puts the face at
        // the lower anchor and 1 at the upper one. With lower -20, upper 40 and the default 0.5,
        // the face sits at 10.
        faceRectTransform.localPosition = new Vector3(0, lowerFacePosition.localPosition.y + (upperFacePosition.localPosition.y - lowerFacePosition.localPosition.y) * PlayerPrefs.GetFloat("faceHeightValue", 0.5f), 0);

        face.color = SpriteHolders.getFaceColor(PlayerPrefs.GetInt("faceColor", 0)).color;
        face.sprite = SpriteHolders.getFaceType(PlayerPrefs.GetInt("faceType", 0)).sprite;
        eyes.sprite = SpriteHolders.getEyesType(PlayerPrefs.GetInt("eyesType", 0)).sprite;
        mouth.sprite = SpriteHolders.getMouthType(PlayerPrefs.GetInt("mouthType", 0)).sprite;
    }
}
