/*
 * Runs a click-advanced dialogue scene: Start walks the party in, then types seven lines one by
 * one into a speech bubble moved above the current speaker. Each typing tween's OnComplete sets
 * touchFlg. Update turns the next click into a touchInt increment and clears the flag, and Start
 * waits for touchInt to reach the next count. Clicks during typing are ignored, and after the
 * seventh click the scene loads "main" and sends an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Chaban1 : MonoBehaviour
{
    public GameObject reimu;

    public GameObject marisa;

    public GameObject chiruno;

    public GameObject enemy;

    public GameObject fukidasi;

    public Text fukidasiText;

    /// <summary>
    /// Set only when the current line has finished typing, and cleared by the click that consumes
    /// it.
    /// </summary>
    bool touchFlg;

    /// <summary>
    /// Number of accepted clicks; each WaitUntil in Start waits for one exact value from 1 to 7.
    /// </summary>
    int touchInt = 0;

    /// <summary>
    /// Read at each step, so the bubble goes two units above the speaker's position at that moment.
    /// </summary>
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
        StartCoroutine(EnemyFadeOut());
        // Relative jump of 10 units to the right in 12 hops of height 0.5 over 2.5 s, matching the
        // wait below.
        reimu.transform.DOJump(new Vector3(10f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);
        marisa.transform.DOJump(new Vector3(10f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);
        chiruno.transform.DOJump(new Vector3(10f, 0), 0.5f, 12, 2.5f).SetRelative(true).SetEase(Ease.Linear);

        yield return new WaitForSeconds(2.5f);
        reimu.transform.DORotate(new Vector3(0f, 0f, 0f), 1f);

        fukidasi.transform.position = marisaFukidasiTransform;
        fukidasiText.DOText("なんか見慣れない魔物がいたな", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 1);

        fukidasi.transform.position = reimuFukidasiTransform;
        // Cleared so the next line types from empty instead of transitioning from the previous
        // one.
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("あの影が呼び出したの\nかしら？", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 2);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("こわいこわいこわいこわいこわいこわい・・・・・・・・・・・・・", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });
        // Loops forever, so this shake keeps running until the scene changes.
        chiruno.transform.DOShakePosition(1).SetLoops(-1).SetEase(Ease.Linear);

        yield return new WaitUntil(() => touchInt == 3);
        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("あのチルノみたいなの、後何体いるのかしらね？", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 4);
        fukidasi.transform.position = marisaFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("図鑑みれば大体の数\nわかるぞ", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 5);
        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("元も子もないこと\n言うのやめなさい", 8f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 6);
        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("ブルブル・・・・", 16f).SetSpeedBased().OnComplete(() =>
        {
            touchFlg = true;
        });

        yield return new WaitUntil(() => touchInt == 7);
        FadeManager.Instance.LoadLevel("main", 3f);
        SA.Analytics.Google.Manager.Client.SendEventHit("chaban1", "true");
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && touchFlg)
        {
            touchInt++;
            touchFlg = false;
        }
    }

    IEnumerator EnemyFadeOut()
    {
        // Looks the object up by the name "Enemy" rather than using the enemy field, and requires
        // a _2dxFX_Hologram on it.
        _2dxFX_Hologram holo = GameObject.Find("Enemy").GetComponent<_2dxFX_Hologram>();

        // Alpha falls from 1.00 to 0.01 in 100 steps of 0.1 s, about 10 s in all, and never
        // reaches 0.
        for (int i = 100; i > 0; i--)
        {
            holo._Alpha = i / 100f;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
