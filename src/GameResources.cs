using UnityEngine;

/// <summary>
/// Holds no data or behaviour; both Unity callbacks are empty.
/// </summary>
public class GameResources : MonoBehaviour {
	
	// Use this for initialization
	private void Start() {
	}
	
	// Update is called once per frame
	private void Update() {	
	}
}
