/*
 * Shows one map location at a time with previous and next arrows, saving the choice in
 * PlayerPrefs, and loads a scene when the player explores. locationObjects, locationNames and
 * locationDescriptions are indexed together, so their lengths must match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapPanelChanger : MonoBehaviour
{
    [Header("Panels Parameter")]
    public GameObject previousPanelArrow;
    public GameObject nextPanelArrow;

    int currentPanelIndex = 0;
    public List<MapLocations> locationObjects;

    [Header("Hungry Parameters")]
    public GameObject hungerPanel;
    
    [Header("Location Selected Parameter")]
    public Text locationSelectedName;
    public Text locationSelectedDescription;
    public List<string> locationNames;
    [Multiline]public List<string> locationDescriptions;

    public void ExploreScene(int sceneNumber)
    {
        // The harvest field always loads. Any other scene shows the hunger panel instead when the
        // pet is too hungry.
        if(sceneNumber != (int)MySceneManager.Scenes.Harvesting && MoguStats.Instance.IsTooHungry())
        {
            hungerPanel.SetActive(true);
        }
        else
        {   
            MySceneManager.Instance.LoadScene(sceneNumber);
        }
    }
    void Start()
    {
        //get last selected map.
        currentPanelIndex = PlayerPrefs.GetInt("lastSelectedMap", 0);
        // ChangeLocation moves one step before showing, so Start offsets the saved index first: a
        // saved 2 becomes 3 and then steps back to 2. A saved value equal to the count steps to
        // count plus one, and the clamp pulls it back to the last location.
        if(currentPanelIndex == locationObjects.Count)
        {
            ChangeLocation(true);
        }
        else
        {
        currentPanelIndex++;
        ChangeLocation(false);
        }
    }
    public void ChangeLocation(bool next)
    {
        // Stepping past either end stays on that end.
        currentPanelIndex = Mathf.Clamp(next ? currentPanelIndex + 1 : currentPanelIndex -1 , 0, locationObjects.Count - 1);
        //update last known panel.
        PlayerPrefs.SetInt("lastSelectedMap", currentPanelIndex); 

        // Both arrows are shown first and then hidden at the ends; with a single location, both
        // stay hidden.
        previousPanelArrow.SetActive(true);
        nextPanelArrow.SetActive(true);
        
        //disable previous or next button if they are none.
        if(currentPanelIndex == 0 )
        {
            previousPanelArrow.SetActive(false);
        }
        if(currentPanelIndex == locationObjects.Count - 1)
        {
            nextPanelArrow.SetActive(false);
        }

        for(int i = 0 ; i < locationObjects.Count; i ++)
        {
            locationObjects[i].SetActive(currentPanelIndex == i);
        }

        locationSelectedName.text = locationNames[currentPanelIndex];
        locationSelectedDescription.text = locationDescriptions[currentPanelIndex];
        
    }
}
