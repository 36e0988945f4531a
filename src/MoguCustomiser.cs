/*
 * Drives a character customiser UI in which sliders and previous/next buttons change the body and
 * face, with the choices saved to PlayerPrefs. Each input handler updates a private value or
 * index, then calls a matching Load method that applies it to the RectTransforms, Images and Text
 * labels, taking sizes, colours and sprites from SpriteHolders. On Start it shows the first
 * settings panel and restores the stored preferences, so the preview and labels match the saved
 * values. The settings panels are stepped through one at a time with arrow buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoguCustomiser : MonoBehaviour
{
    //Panels Viewer Here
    [Header("Panels Parameter")]
    public GameObject previousPanelArrow, nextPanelArrow;
    /// <summary>
    /// Starts at 0, and Start's ChangePanel(false) clamps 0 - 1 back to 0, so the first panel is
    /// shown on launch.
    /// </summary>
    private int currentPanelIndex;
    /// <summary>
    /// panels, panelSelectedImages and panelNames share one index: ChangePanel reads
    /// panelSelectedImages[i] for every panel and panelNames[currentPanelIndex], so those lists
    /// need at least as many entries as panels.
    /// </summary>
    public List<GameObject> panels;
    /// <summary>
    /// These are reset to their local origin on every panel change.
    /// </summary>
    public List<RectTransform> contentRectTransforms;
    
    // Panels Selected Here
    [Header("Panel Selected Parameter")]
    public Text panelSelectedText;
    public List<string> panelNames;
    public List<Image> panelSelectedImages;
    public Color selectedColor, availableColor;

    //Body Size Here
    [Header("Body Size Parameters")]
    public RectTransform moguBodyRectTransform;
    public Slider bodySizeSlider;
    /// <summary>
    /// Applied directly as the body's sizeDelta.
    /// </summary>
    private Vector2 currentBodySize;

    //Body Color Here
    [Header("Body Color Parameters")]
    public Image moguBodyImage;
    public Text bodyColorRepresenter;
    private int currentBodyColorIndex;
    
    //Face Size Here
    [Header("Face Size Parameters")]
    public RectTransform moguFaceRectTransform;
    public Slider faceSizeSlider;
    /// <summary>
    /// Used as the face's localScale, not its size.
    /// </summary>
    private Vector3 currentFaceSize;
    
    //Face Color Here
    [Header("Face Color Parameters")]
    public Image moguFaceImage;
    public Text faceColorRepresenter;
    private int currentFaceColorIndex;
    
    //Face Height Here
    [Header("Face Height Parameters")]
    public RectTransform topFaceHeightLimit;
    public RectTransform bottomFaceHeightLimit;
    public Slider faceHeightSlider;
    /// <summary>
    /// The face's local y position, which lies between the two limit markers.
    /// </summary>
    private float currentFaceHeight;
    
    //Face Type Here
    [Header("Face Type Parameters")]
    public Text faceTypeRepresenter;
    private int currentFaceTypeIndex;
    
    //Eyes Type Here
    [Header("Eyes Type Parameters")]
    public Image moguEyesImage;
    public Text eyesTypeRepresenter;
    private int currentEyesTypeIndex;

    //Mouth Type Here
    [Header("Mouth Type Parameters")]
    public Image moguMouthImage;
    public Text mouthTypeRepresenter;
    private int currentMouthTypeIndex;
    
    //Save Parameters Here
    [Header("Save Parameters")] 
    public GameObject loadPanel, savePanel;
    

    // Start is called before the first frame update
    void Start()
    {
        ChangePanel(false);
        LoadPreferences();
        
    }
    
    //Body Size Functions Here!
    
    public void OnBodySizeValueChanged()
    {

        // The raw slider value is turned into a size by SpriteHolders; only the slider value is
        // saved, and the size is recomputed from it.
        currentBodySize = SpriteHolders.GetBodySize(bodySizeSlider.value);
        
        LoadBodySize();

    }

    private void LoadBodySize()
    {
        moguBodyRectTransform.sizeDelta = currentBodySize;
    }
    
    public void OnFaceSizeValueChanged()
    {

        currentFaceSize = SpriteHolders.GetFaceSize(faceSizeSlider.value);

        LoadFaceSize();

    }

    private void LoadFaceSize()
    {
        moguFaceRectTransform.localScale = currentFaceSize;
    }
    
    //Change Body Color Here
    
    public void ChangeBodyColor(bool next)
    {
        // Stepping back adds count - 1 instead of subtracting 1, which keeps the value
        // non-negative before the modulo. For example, with 4 colours, going back from 0 gives 0 +
        // 4 - 1 = 3, then 3 % 4 = 3, and going forward from 3 gives 4 % 4 = 0.
        currentBodyColorIndex = next ? currentBodyColorIndex + 1 : currentBodyColorIndex + SpriteHolders.BodyColorSize() - 1;
        currentBodyColorIndex = currentBodyColorIndex % SpriteHolders.BodyColorSize();
        
        LoadBodyColor();
    }

    private void LoadBodyColor()
    {
        // The label is tinted with the same colour as the body, so it previews the choice
        // alongside its name.
        moguBodyImage.color = SpriteHolders.getBodyColor(currentBodyColorIndex).color;
        bodyColorRepresenter.color = SpriteHolders.getBodyColor(currentBodyColorIndex).color;
        bodyColorRepresenter.text = SpriteHolders.getBodyColor(currentBodyColorIndex).colorName;
    }
    
    //Change Face Color Here
    
    public void ChangeFaceColor(bool next)
    {
        currentFaceColorIndex = next ? currentFaceColorIndex + 1 : currentFaceColorIndex + SpriteHolders.FaceColorSize() - 1;
        currentFaceColorIndex = currentFaceColorIndex % SpriteHolders.FaceColorSize();
        
        LoadFaceColor();
    }
    
    private void LoadFaceColor()
    {
        moguFaceImage.color = SpriteHolders.getFaceColor(currentFaceColorIndex).color;
        faceColorRepresenter.color = SpriteHolders.getFaceColor(currentFaceColorIndex).color;
        faceColorRepresenter.text = SpriteHolders.getFaceColor(currentFaceColorIndex).colorName;
    }
    
    //Change Face Height Here
    
    public void onHeightChange()
    {
        // Interpolates linearly between the two limit markers. With the bottom at y = -50, the top
        // at 50 and a slider value of 0.25, the result is -50 + 100 * 0.25 = -25.
        currentFaceHeight = bottomFaceHeightLimit.localPosition.y + ((topFaceHeightLimit.localPosition.y - bottomFaceHeightLimit.localPosition.y) * faceHeightSlider.value);

        LoadFaceHeight();
    }

    private void LoadFaceHeight()
    {
        // x and z are forced to 0, so the face stays centred horizontally and only its height
        // changes.
        moguFaceRectTransform.localPosition = new Vector3(0, currentFaceHeight, 0);
    }
    
    // Change FaceType Here
    
    public void ChangeFaceType(bool next)
    {
        currentFaceTypeIndex = next ? currentFaceTypeIndex + 1 : currentFaceTypeIndex + SpriteHolders.FaceTypeSize() - 1;
        currentFaceTypeIndex = currentFaceTypeIndex % SpriteHolders.FaceTypeSize();
        
        LoadFaceType();
    }

    private void LoadFaceType()
    {
        // This sets the sprite on the same Image whose colour LoadFaceColor sets, so the face type
        // and the face colour combine on one image.
        moguFaceImage.sprite = SpriteHolders.getFaceType(currentFaceTypeIndex).sprite;
        faceTypeRepresenter.text = SpriteHolders.getFaceType(currentFaceTypeIndex).spriteName;
    }
    
    //Change Eyes Type Here
    public void ChangeEyesType(bool next)
    {
        currentEyesTypeIndex = next ? currentEyesTypeIndex + 1 : currentEyesTypeIndex + SpriteHolders.EyesTypeSize() - 1;
        currentEyesTypeIndex = currentEyesTypeIndex % SpriteHolders.EyesTypeSize();
        
        LoadEyesType();
    }
    
    private void LoadEyesType()
    {
        moguEyesImage.sprite = SpriteHolders.getEyesType(currentEyesTypeIndex).sprite;
        eyesTypeRepresenter.text = SpriteHolders.getEyesType(currentEyesTypeIndex).spriteName;
    }
    
    //Change Mouth Type Here
    
    public void ChangeMouthType(bool next)
    {
        currentMouthTypeIndex = next ? currentMouthTypeIndex + 1 : currentMouthTypeIndex + SpriteHolders.MouthTypeSize() - 1;
        currentMouthTypeIndex = currentMouthTypeIndex % SpriteHolders.MouthTypeSize();
        
        LoadMouthType();
    }
    
    void LoadMouthType()
    {
        moguMouthImage.sprite = SpriteHolders.getMouthType(currentMouthTypeIndex).sprite;
        mouthTypeRepresenter.text = SpriteHolders.getMouthType(currentMouthTypeIndex).spriteName;
    }
    
    public void ChangePanel(bool next)
    {
        // Clamped rather than wrapped: with 3 panels at index 2, pressing next stays on 2.
        currentPanelIndex = Mathf.Clamp(next ? currentPanelIndex + 1 : currentPanelIndex - 1, 0, panels.Count - 1);
        // Both arrows are enabled first and then hidden at each end; with a single panel, both
        // stay hidden.
        previousPanelArrow.SetActive(true);
        nextPanelArrow.SetActive(true);
        
        if (currentPanelIndex == 0)
        {
            previousPanelArrow.SetActive(false);
        }

        if (currentPanelIndex == panels.Count - 1)
        {
            nextPanelArrow.SetActive(false);
        }
        
        // Only the current panel is active, and its selector image takes selectedColor while the
        // others take availableColor.
        for (int i = 0; i < panels.Count; i++)
        {
            panels[i].SetActive(currentPanelIndex == i);
            panelSelectedImages[i].color = currentPanelIndex == i ? selectedColor : availableColor;
        }
        
        // Resets each content transform to its local origin, so a newly shown panel starts from
        // the top instead of a leftover scroll offset.
        for (int i = 0; i < contentRectTransforms.Count; i++)
        {
            contentRectTransforms[i].localPosition = Vector3.zero;
        }

        panelSelectedText.text = panelNames[currentPanelIndex];

    }

    /// <summary>
    /// The size and height handlers are called so they recompute their values from the current
    /// slider positions, while the index-based parts only need reloading from the stored indexes.
    /// </summary>
    void UpdateAll()
    {
        OnBodySizeValueChanged();
        LoadBodyColor();
        OnFaceSizeValueChanged();
        onHeightChange();
        LoadFaceColor();
        LoadFaceType();
        LoadEyesType();
        LoadMouthType();
    }

    /// <summary>
    /// These keys must match those read in LoadPreferences. Sizes and height are stored as raw
    /// slider values and indexes as ints, and savePanel is shown after writing.
    /// </summary>
    public void SavePreferences()
    {
        PlayerPrefs.SetFloat("bodySizeValue", bodySizeSlider.value);
        PlayerPrefs.SetInt("bodyColor",currentBodyColorIndex);
        PlayerPrefs.SetFloat("faceSizeValue", faceSizeSlider.value);
        PlayerPrefs.SetFloat("faceHeightValue", faceHeightSlider.value);
        PlayerPrefs.SetInt("faceColor", currentFaceColorIndex);
        PlayerPrefs.SetInt("faceType", currentFaceTypeIndex);
        PlayerPrefs.SetInt("eyesType", currentEyesTypeIndex);
        PlayerPrefs.SetInt("mouthType", currentMouthTypeIndex);
        
        
        savePanel.SetActive(true);

    }

    public void LoadPreferences()
    {
        // Missing keys fall back to 0.5 for body size, 0.2 for face size, 0.5 for face height, and
        // 0 for every index.
        bodySizeSlider.value = PlayerPrefs.GetFloat("bodySizeValue", 0.5f);
        currentBodyColorIndex = PlayerPrefs.GetInt("bodyColor", 0);
        faceSizeSlider.value = PlayerPrefs.GetFloat("faceSizeValue", 0.2f);
        faceHeightSlider.value = PlayerPrefs.GetFloat("faceHeightValue", 0.5f);
        currentFaceColorIndex = PlayerPrefs.GetInt("faceColor", 0);
        currentFaceTypeIndex = PlayerPrefs.GetInt("faceType", 0);
        currentEyesTypeIndex = PlayerPrefs.GetInt("eyesType", 0);
        currentMouthTypeIndex = PlayerPrefs.GetInt("mouthType", 0);
        
        // Runs after every slider and index has been set, because UpdateAll reads all of them.
        UpdateAll();
        
        // Hides loadPanel once the loaded values are applied.
        loadPanel.SetActive(false);
    }


}
