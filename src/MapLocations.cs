using UnityEngine;

public class MapLocations : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Lets MapPanelChanger show or hide a location through this component.
    /// </summary>
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
