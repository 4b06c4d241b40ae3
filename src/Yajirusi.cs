using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Numerics;

public class Yajirusi : MonoBehaviour {
    public Transform canvasTransform;
    private bool openFlg = true;

    public void YajirusiClick() {
        StartCoroutine(MoveCanvas());
    }
    private IEnumerator MoveCanvas() {
        if (openFlg) {
            canvasTransform.DOMoveY(-2.8f, 1).SetRelative().SetEase(Ease.InOutBack);
        } else {
            canvasTransform.DOMoveY(2.8f, 1).SetRelative().SetEase(Ease.InOutBack);
        }
        yield return new WaitForSeconds(1f);
        GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 180));
        openFlg = !openFlg;
    }
}
