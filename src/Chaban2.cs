/*
 * Runs the same click-advanced dialogue pattern with four characters. After a 2.5 s walk-in, five
 * lines are typed into one speech bubble placed above each speaker. A click accepted only after a
 * line finishes typing advances touchInt, and the fifth click loads "main" and sends an analytics
 * event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Chaban2 : MonoBehaviour
{
    public GameObject reimu;

    public GameObject marisa;

    public GameObject chiruno;

    public GameObject rumia;

    public GameObject fukidasi;

    public Text fukidasiText;

    bool touchFlg;

    int touchInt = 0;

    private Vector2 reimuFukidasiTransform
    {
        get { return new Vector2(reimu.transform.position.x, reimu.transform.position.y + 2); }
    }

    private Vector2 marisaFukidasiTransform
    {
        get { return new Vector2(marisa.transform.position.x, marisa.transform.position.y + 2); }
    }

    /// <summary>
    /// The chiruno and rumia bubbles sit three units up, not two like the others.
    /// </summary>
    private Vector2 chirunoFukidasiTransform
    {
        get { return new Vector2(chiruno.transform.position.x, chiruno.transform.position.y + 3); }
    }

    private Vector2 rumiaFukidasiTransform
    {
        get { return new Vector2(rumia.transform.position.x, rumia.transform.position.y + 3); }
    }

    IEnumerator Start()
    {
        // Each jumps 15 units right in 12 hops over 2.5 s, and the WaitForSeconds below matches
        // this so dialogue starts on arrival.
        reimu.transform.DOJump(new Vector3(15f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);
        marisa.transform.DOJump(new Vector3(15f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);
        chiruno.transform.DOJump(new Vector3(15f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);
        rumia.transform.DOJump(new Vector3(15f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);

        yield return new WaitForSeconds(2.5f);
        reimu.transform.DORotate(new Vector3(0, 0, 0), 1);

        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.DOText("けっこう降りてきたわね", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        // Equality check: touchInt only grows by one per accepted click, so each value is reached
        // in turn.
        yield return new WaitUntil(() => touchInt == 1);

        fukidasi.transform.position = marisaFukidasiTransform;
        // Cleared so the new line types from empty rather than transitioning from the previous
        // text.
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("仲間もたくさん呼べたな", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 2);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("なんか居心地よくなってきた～", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });
        // A zero relative target makes this an in-place hop of height 1 every 0.5 s, looping
        // forever until the scene changes.
        chiruno.transform.DOJump(Vector3.zero, 1, 1, 0.5f).SetLoops(-1).SetEase(Ease.Linear).SetRelative(true);

        yield return new WaitUntil(() => touchInt == 3);

        fukidasi.transform.position = rumiaFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("わはー", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });
        // Same endless in-place hop as above, so both characters bounce during the last line.
        rumia.transform.DOJump(Vector3.zero, 1, 1, 0.5f).SetLoops(-1).SetEase(Ease.Linear).SetRelative(true);

        yield return new WaitUntil(() => touchInt == 4);
        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        // Typed at half the speed of the earlier lines.
        fukidasiText.DOText("…なんか平和ね", 8f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 5);
        FadeManager.Instance.LoadLevel("main", 3f);
        SA.Analytics.Google.Manager.Client.SendEventHit("chaban2", "true");
    }

    void Update()
    {
        // A click while touchFlg is false, that is during typing, does nothing.
        if (Input.GetMouseButtonDown(0) && touchFlg)
        {
            touchInt++;
            touchFlg = false;
        }
    }
}
