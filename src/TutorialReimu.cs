/*
 * Animated tutorial sprite that spawns at a random height, hops left in twelve jumps over 2.5
 * seconds, then flies off along a curved path while spinning and destroys itself. As it leaves it
 * plays a sound and adds one card to the shared total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using System.Xml.Serialization;
using DG.Tweening;
using System;
using System.Numerics;

public class TutorialReimu : MonoBehaviour {

    void Start() {
        // Starts at x 10 and z 10, with y random between -0.5 and 3.1.
        this.transform.position = new Vector3(10, UnityEngine.Random.Range(-0.5f, 3.1f), 10);
        this.transform.DOJump(new Vector3(-5, 0), 0.5f,12, 2.50f).SetEase(Ease.Linear);
        StartCoroutine(HideAndSeek());
    }
    private IEnumerator HideAndSeek() {
        // Waits the same 2.50 seconds as the jump tween, so the exit begins as the hopping ends.
        yield return new WaitForSeconds(2.50f);
        // Waypoints are offsets from the current position because of SetRelative, each scaled by
        // 1.2; the first comes out near (8.7, 4.56 to 5.16).
        this.transform.DOPath(new Vector3[] {
            new Vector3 (7.25f ,
                UnityEngine.Random.Range(3.8f, 4.3f))* 1.2f,
            new Vector3 (14.5f  ,
                UnityEngine.Random.Range(3.6f, 4.2f)) * 1.2f,
            },
            1.0f, PathType.CatmullRom, PathMode.Full3D, 10)
        .SetEase(Ease.Linear).SetRelative();

        // -1800 degrees is five full turns in one second, the same length as the path, and its
        // completion callback is what removes the object.
        this.transform.DORotate(new Vector3(0, 0, -1800), 1).SetEase(Ease.Linear).SetRelative().OnComplete(() => {
            Destroy(this.gameObject);
        });
        Se.Instance.Syoutotu();
        // Runs once per sprite, when its exit starts rather than when it is destroyed.
        Database.cardSum++;
    }
    // Update is called once per frame
    void Update() {

    }
}
