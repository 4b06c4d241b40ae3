/*
 * Runs a seven-line click-advanced dialogue with three characters, using the same handshake as the
 * other scenes. A line's typing tween sets touchFlg on completion, Update converts the next click
 * into a touchInt increment, and Start waits for the next count. Character animations accompany
 * some lines. During the last line, two characters turn and jump off to the right while the bubble
 * follows one of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Chaban3 : MonoBehaviour
{
    public GameObject reimu;

    public GameObject marisa;

    public GameObject chiruno;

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

    private Vector2 chirunoFukidasiTransform
    {
        get { return new Vector2(chiruno.transform.position.x, chiruno.transform.position.y + 2); }
    }

    IEnumerator Start()
    {
        // Moves 14 units right in 12 hops over 2.5 s; the 2.5 s wait below lets the walk finish
        // before the first line.
        reimu.transform.DOJump(new Vector3(14f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);
        marisa.transform.DOJump(new Vector3(14f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);
        chiruno.transform.DOJump(new Vector3(14f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);

        yield return new WaitForSeconds(2.5f);
        reimu.transform.DORotate(new Vector3(0, 0, 0), 1);
        marisa.transform.DORotate(new Vector3(0, 0, 0), 1f);
        // Relative zero target: two hops of height 0.5 in place, over 0.5 s.
        chiruno.transform.DOJump(Vector3.zero, 0.5f, 2, 0.5f).SetEase(Ease.Linear).SetRelative(true);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.DOText("あつい！！あつい！！！", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 1);

        fukidasi.transform.position = marisaFukidasiTransform;
        // Cleared so each new line types from empty instead of transitioning from the old text.
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("そういえばこのバカ\n氷の妖精だったな", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 2);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("早く！早く進も！！", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });
        chiruno.transform.DOJump(Vector3.zero, 0.5f, 2, 0.5f).SetEase(Ease.Linear).SetRelative(true);

        yield return new WaitUntil(() => touchInt == 3);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("とーけーるーーーーーーー！！！！！！", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });
        // Relative 360° turn per 0.5 s loop, five loops: five full spins over 2.5 s, ending at the
        // starting angle.
        chiruno.transform.DORotate(new Vector3(0, 0, 360), 0.5f).SetLoops(5).SetEase(Ease.Linear).SetRelative(true);

        yield return new WaitUntil(() => touchInt == 4);

        fukidasi.transform.position = marisaFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("フィーバーの時\n燃えてるのは\n大丈夫なのか？", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 5);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("あれは情熱みたいな\nものだからへーき！", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 6);
        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        // Half the usual typing speed.
        fukidasiText.DOText("…もうほっときましょ", 8f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });
        // Nested callbacks set the order: reimu turns over 1 s, then she and the bubble jump 14
        // units right over 5 s with identical settings so the bubble stays above her, while marisa
        // turns and then follows.
        reimu.transform.DORotate(new Vector3(0, 180, 0), 1).OnComplete(delegate ()
        {
            reimu.transform.DOJump(new Vector3(14f, 0), 0.5f, 12, 5).SetRelative(true).SetEase(Ease.Linear);
            fukidasi.transform.DOJump(new Vector3(14f, 0), 0.5f, 12, 5).SetRelative(true).SetEase(Ease.Linear);
            marisa.transform.DORotate(new Vector3(0, 180, 0), 1).OnComplete(delegate ()
            {
                marisa.transform.DOJump(new Vector3(14f, 0), 0.5f, 12, 5).SetRelative(true).SetEase(Ease.Linear);
            });
        });


        // The last click can come while the exit jumps are still running, and loading starts
        // regardless.
        yield return new WaitUntil(() => touchInt == 7);
        FadeManager.Instance.LoadLevel("main", 3f);
        SA.Analytics.Google.Manager.Client.SendEventHit("chaban3", "true");
    }

    void Update()
    {
        // Clicks only count once the current line has finished typing, and clearing the flag makes
        // one click advance exactly one step.
        if (Input.GetMouseButtonDown(0) && touchFlg)
        {
            touchInt++;
            touchFlg = false;
        }
    }
}
