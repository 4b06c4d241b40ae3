using UnityEngine;

/// <summary>
/// Holds only an animal name. Start and Update do nothing.
/// </summary>
public class ScrollerData : MonoBehaviour {

	public string animalName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
