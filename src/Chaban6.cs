/*
 * Plays a scripted dialogue scene. The three characters hop to the right, then a speech bubble
 * moves above each speaker in turn and types out that speaker's line. The coroutine in Start and
 * Update share two fields. A line's typing tween unlocks one click when it finishes, and Update
 * counts the click, which lets the coroutine move to the next line. After the closing caption, the
 * scene saves the double-speed setting, fades to the "main" scene and sends two analytics events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Chaban6 : MonoBehaviour
{
    /// <summary>
    /// These three characters are animated in the scene, and each one also anchors the speech
    /// bubble through the position properties below.
    /// </summary>
    public GameObject reimu;
    public GameObject marisa;
    public GameObject chiruno;

    /// <summary>
    /// This bubble object is moved above whichever character is speaking, and fukidasiText inside
    /// it receives each typed line.
    /// </summary>
    public GameObject fukidasi;
    public Text fukidasiText;

    /// <summary>
    /// This is the bubble position two units above the character. It is read fresh on each access,
    /// so it follows characters after they have moved. Assigning this Vector2 to a transform
    /// position sets z to 0.
    /// </summary>
    private Vector2 reimuFukidasiTransform
    {
        get
        {
            return new Vector2(reimu.transform.position.x, reimu.transform.position.y + 2f);
        }
    }

    private Vector2 marisaFukidasiTransform
    {
        get
        {
            return new Vector2(marisa.transform.position.x, marisa.transform.position.y + 2f);
        }
    }

    private Vector2 chirunoFukidasiTransform
    {
        get
        {
            return new Vector2(chiruno.transform.position.x, chiruno.transform.position.y + 2f);
        }
    }

    /// <summary>
    /// touchFlg opens only after a line finishes typing. touchInt counts accepted clicks, and the
    /// coroutine waits for it to reach each next count, 1 through 16.
    /// </summary>
    bool touchFlg = false;
    int touchInt = 0;

    /// <summary>
    /// This Text holds the closing caption, which is typed after the last dialogue line.
    /// </summary>
    public Text toBeText;

    // Start is called before the first frame update
    IEnumerator Start()
    {
       
        // Each character moves 14 units right of its starting point in 12 hops of height 0.5 over
        // 2.5 seconds. The 2.5-second wait below matches that duration, so the dialogue starts
        // once they land.
        reimu.transform.DOJump(new Vector3(14f, 0f), 0.5f, 12, 2.5f).SetEase(Ease.Linear).SetRelative();
        marisa.transform.DOJump(new Vector3(14f, 0f), 0.5f, 12, 2.5f).SetEase(Ease.Linear).SetRelative();
        chiruno.transform.DOJump(new Vector3(14f, 0f), 0.5f, 12, 2.5f).SetEase(Ease.Linear).SetRelative();

        yield return new WaitForSeconds(2.5f);
        reimu.transform.DORotate(new Vector3(0, 0, 0), 1f);
        fukidasi.transform.position = reimuFukidasiTransform;
        // Because the tween is speed-based, 16 is a typing rate rather than a duration, so longer
        // lines take longer. OnComplete unlocks the click that advances to the next line.
        fukidasiText.DOText("これで一通り\n倒せたかしらね", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(()=> touchInt==1);

        fukidasi.transform.position = marisaFukidasiTransform;
        // The text is cleared before each later line so that DOText types the new line from empty
        // rather than from the previous line's text.
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("めっちゃ長かったな\n億万長者どころじゃ\nないぞ…", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 2);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("ねえねえ", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        // A relative jump by zero gives two short hops in place while Chiruno speaks.
        chiruno.transform.DOJump(Vector3.zero, 0.5f, 2, 0.5f).SetEase(Ease.Linear).SetRelative();
        yield return new WaitUntil(() => touchInt == 3);

        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("なによ", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        marisa.transform.DORotate(new Vector3(0, 0, 0), 1f);
        yield return new WaitUntil(() => touchInt == 4);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("この下にまた\nあたいの影が\nいたんだけど", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        // Yoyo with two loops rotates out to this angle and back to the starting rotation.
        chiruno.transform.DORotate(new Vector3(0, 180, 90), 1f).SetLoops(2, LoopType.Yoyo);
        yield return new WaitUntil(() => touchInt == 5);

        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("えっ", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 6);

        fukidasi.transform.position = marisaFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("終わりじゃないのか？", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 7);

        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("もうここまで来たんだし\nひとまず解決したって\nことにしましょ…", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 8);

        fukidasi.transform.position = marisaFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("そうだな…", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        // Rotating 180 degrees around y turns Marisa to face the other way.
        marisa.transform.DORotate(new Vector3(0, 180, 0), 1f);
        yield return new WaitUntil(() => touchInt == 9);

        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("でも今回も原因が\n分からなかったわね", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 10);

        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("毎回チルノの影が\n最初にいることに\n意味があるのかしら？", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 11);

        fukidasi.transform.position = chirunoFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("えっあたいのせい！？", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        // The shake plays twice, about two seconds in total, while this line types.
        chiruno.transform.DOShakePosition(1f,1f).SetLoops(2).SetEase(Ease.Linear);
        yield return new WaitUntil(() => touchInt == 12);

        fukidasi.transform.position = marisaFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("考えても仕方ないし、\nそのうち分かるだろ", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 13);

        fukidasi.transform.position = reimuFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("そうね\n今回は本当におつかれさま", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 14);

        fukidasi.transform.position = marisaFukidasiTransform;
        fukidasiText.text = string.Empty;
        fukidasiText.DOText("余力があるなら、\n残りの敵は倍速プレイで\nさくさく行こうぜ", 16f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        marisa.transform.DOJump(Vector3.zero, 0.5f, 2, 0.5f).SetEase(Ease.Linear).SetRelative();
        yield return new WaitUntil(() => touchInt == 15);

        // The caption types at half the dialogue rate, and its completion unlocks the final click.
        toBeText.DOText("To be continued？", 8f)
            .SetSpeedBased().OnComplete(() => { touchFlg = true; });
        yield return new WaitUntil(() => touchInt == 16);

        // The double-speed flag is saved before the scene change is requested, and the analytics
        // events follow the load request.
        PlayerPrefs.SetInt("baisokuFlg", 1);
        FadeManager.Instance.LoadLevel("main", 3f);

        SA.Analytics.Google.Manager.Client.SendEventHit("chaban6", "true");
        SA.Analytics.Google.Manager.Client.SendEventHit("stage", "clear");
    }

    /// <summary>
    /// Clicks made while a line is still typing are ignored. Clearing the flag after one click
    /// means each finished line advances by exactly one count.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && touchFlg)
        {
            touchInt++;
            touchFlg = false;
        }
    }
}
