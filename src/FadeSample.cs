/*
 * Button handler that asks the shared FadeManager to load "Scene1", passing 2.0f as the second
 * argument.
 */
using UnityEngine;

public class FadeSample : MonoBehaviour {

    public void FadeScene() {
        FadeManager.Instance.LoadLevel("Scene1", 2.0f);
    }
}
