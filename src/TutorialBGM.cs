/*
 * Background music for the tutorial: on Start it fades its AudioSource in, and BgmChange swaps to
 * the second clip. A lazily found static instance lets other scripts reach it without holding a
 * reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialBGM : MonoBehaviour {
    private static TutorialBGM instance;
    public AudioClip tutorialBgm1;
    public AudioClip tutorialBgm2;
    private int volume;
    private void Start() {
        StartCoroutine(this.BgmFadein());
    }
    public static TutorialBGM Instance {
        get {
            if (instance == null) {
                // The scene is searched only on first access or after the cached object is
                // destroyed; if none exists, an error is logged and null is returned.
                instance = (TutorialBGM)FindObjectOfType(typeof(TutorialBGM));

                if (instance == null) {
                    Debug.LogError(typeof(TutorialBGM) + "is nothing");
                }
            }

            return instance;
        }
    }
    private IEnumerator BgmFadein() {
        this.GetComponent<AudioSource>().enabled = true;
        // volume is an int counter raised by one per frame and divided by 100f, so the fade takes
        // 80 frames and reaches 0.79.
        while (volume < 80) {
            this.GetComponent<AudioSource>().volume = volume / 100f;
            yield return null;
            volume++;
        }
        // Sets the final 0.8 that the loop stops one step short of.
        this.GetComponent<AudioSource>().volume = 0.8f;
    }
    /*
     * BGMを変更する
     */
    public void BgmChange() {
        // Restarts playback with the new clip; the fade is not repeated, so it plays at the
        // current volume.
        this.GetComponent<AudioSource>().clip = tutorialBgm2;
        this.GetComponent<AudioSource>().Play();
    }
}
