using UnityEngine;
using CodeStage.AdvancedFPSCounter;

public class Util : MonoBehaviour {
	void Start () {
		Input.multiTouchEnabled = false;
	}
	void Update () {
	}
}
