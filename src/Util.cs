/*
 * Turns off multi-touch at startup so Input reports a single touch.
 */
using UnityEngine;

public class Util : MonoBehaviour {
	void Start () {
		Input.multiTouchEnabled = false;
	}
	void Update () {
	}
}
