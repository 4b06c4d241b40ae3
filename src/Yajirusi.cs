/*
 * Arrow button that slides a canvas down or up by 2.8 units and then turns itself to point the
 * other way. moveFlg blocks clicks while a move is running, and openFlg records which way the next
 * move goes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Numerics;

public class Yajirusi : MonoBehaviour {
    public Transform canvasTransform;
    private bool openFlg = true;
    private bool moveFlg = false;

    public void YajirusiClick() {
        if (moveFlg) return;
        StartCoroutine(MoveCanvas());
    }
    private IEnumerator MoveCanvas() {
        moveFlg = true;
        // While openFlg is true the canvas moves down 2.8, otherwise up 2.8, so two clicks bring
        // it back to where it started.
        if (openFlg) {
            canvasTransform.DOMoveY(-2.8f, 1).SetRelative().SetEase(Ease.InOutBack);
        } else {
            canvasTransform.DOMoveY(2.8f, 1).SetRelative().SetEase(Ease.InOutBack);
        }
        // Waits for the 1-second tween before rotating the arrow 180 degrees and releasing the
        // lock.
        yield return new WaitForSeconds(1f);
        GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 180));
        openFlg = !openFlg;
        moveFlg = false;
    }
}
