/*
 * Runs a one-time scripted intro scene, then hands off to the "main" scene. Awake leaves for
 * "main" straight away once the stored tutorialFlg is set. Otherwise the Start coroutine plays a
 * fixed list of DOTween moves and typed lines in the speech bubble. After each line it waits until
 * touchInt reaches the next count, from 1 to 25. Update raises touchInt only while touchFlg is
 * true, and touchFlg is set either when a line finishes typing or after a timed wait. The last
 * step, or the skip dialog, stores the flag and loads "main".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
	public GameObject reimu;
	public GameObject marisa;
	public GameObject chiruno;
	public GameObject enemy;
	public GameObject fukidasi;
	public Text fukidasiText;
	public GameObject reimuPrefab;

	/// <summary>
	/// Gate between typing and clicking: set when a step is ready, cleared by Update on the click
	/// it accepts, so clicks during typing or animation are ignored and one click advances one
	/// step.
	/// </summary>
	private bool touchFlg;
	/// <summary>
	/// Set at the tap-explanation step and never cleared, so from then on every click also spawns a
	/// reimuPrefab copy.
	/// </summary>
	private bool instantiateFlg;
	/// <summary>
	/// Count of accepted clicks; each WaitUntil in Start compares it for equality, so the steps
	/// must be numbered in the same order the clicks arrive.
	/// </summary>
	private int touchInt;

	/// <summary>
	/// Bubble anchor 2 units above the character, read at call time, so a character that has moved
	/// gets a fresh point.
	/// </summary>
	private Vector2 reimuFukidasiTransform {
		get {
			return new Vector2 (this.reimu.transform.position.x, this.reimu.transform.position.y + 2);
		}
	}
	private Vector2 marisaFukidasiTransform {
		get {
			return new Vector2 (this.marisa.transform.position.x, this.marisa.transform.position.y + 2);
		}
	}
	private Vector2 chirunoFukidasiTransform {
		get {
			return new Vector2 (this.chiruno.transform.position.x, this.chiruno.transform.position.y + 2);
		}
	}

	/// <summary>
	/// Awake runs before Start, so a finished tutorial (flag written at the end of Start or by
	/// SkipButtonPush) sends the player to "main" instead.
	/// </summary>
	void Awake() {
		if (PlayerPrefs.GetInt ("tutorialFlg", 0) != 0) {
			SceneManager.LoadScene ("main");
		}
	}

	/// <summary>
	/// Each dialogue step follows one pattern: place the bubble, clear the text, type the line, set
	/// touchFlg in OnComplete, then wait for the next touchInt value.
	/// </summary>
	IEnumerator Start () {
		//紹介
		this.reimu.transform.DOJump (new Vector2 (2, 0), 0.5f, 12, 2.5f).SetEase (Ease.InSine);
		this.marisa.transform.DOJump (new Vector2 (3, 0), 0.5f, 12, 2.5f).SetEase (Ease.InSine);

		// Matches the 2.5 s jump duration, so the dialogue starts only once both characters have
		// landed.
		yield return new WaitForSeconds (2.5f);

		reimu.transform.DORotate (new Vector3 (0, 180, 0), 1);
		this.fukidasi.transform.position = this.reimuFukidasiTransform;
		// With SetSpeedBased the 16 is characters per second rather than a duration, so this
		// 11-character line takes about 0.7 s to appear.
		this.fukidasiText.DOText ("前回は大変だったわね…", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 1);
		this.fukidasi.transform.position = this.marisaFukidasiTransform;
		// Cleared first so the new line types out from an empty bubble instead of being tweened
		// from the previous line's text.
		fukidasiText.text = string.Empty;

		this.fukidasiText.DOText ("ほんとな\n終わりが見えない\n戦いだったな…", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 2);

		fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("もうあんなのは\nこりごりだぜ", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 3);

		//登場
		TutorialBGM.Instance.BgmChange ();
		this.fukidasi.transform.position = this.chirunoFukidasiTransform;
		// Shown at once with no OnComplete, so this step gets its touchFlg from the fixed wait
		// below instead.
		this.fukidasiText.text = "ギャーーーーーーーーーーーーーーーーーーーー";
		// The bubble jumps with the same height, jump count and duration as chiruno, so it stays
		// above the character while they move.
		this.fukidasi.transform.DOJump (new Vector2 (0, 2), 0.5f, 12, 2).SetEase (Ease.InSine);
		this.chiruno.transform.DOJump (new Vector2 (0, 0), 0.5f, 12, 2.0f).SetEase (Ease.InSine);
		this.enemy.transform.DOMoveX (-6,2);
		reimu.transform.DORotate (new Vector3 (0, 0, 0), 1);

		yield return new WaitForSeconds (2);
		touchFlg = true;
		yield return new WaitUntil (() => this.touchInt == 4);

		this.fukidasi.transform.position = this.reimuFukidasiTransform;
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("えっ", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 5);
		this.fukidasi.transform.position = this.marisaFukidasiTransform;
		fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("またか！？", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 6);

		this.chiruno.transform.DORotate (new Vector3 (0, 180, 0), 2);
		this.fukidasi.transform.position = this.chirunoFukidasiTransform;
		fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("そこに地下道に入ったら\n魔物いっぱいいたのよ\nーーーーー！！！", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 7);
		fukidasiText.text = string.Empty;
		this.chiruno.transform.DORotate (new Vector3 (0, 0, 0), 1);
		this.fukidasiText.DOText ("こいつもまたいるし！\n怖い！！", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 8);
		this.chiruno.transform.DORotate (new Vector3 (0, 180, 0), 2);

		this.fukidasi.transform.position = this.reimuFukidasiTransform;
		fukidasiText.text = string.Empty;
		// Typed at 10 characters per second, slower than the other lines.
		this.fukidasiText.DOText ("今度は地下で何をする\nつもりなのかしら・・・・・・・？？？", 10).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 9);

		// A relative jump to Vector3.zero is a hop in place: two hops within 1 s.
		this.reimu.transform.DOJump (Vector3.zero, 0.5f, 2, 1).SetRelative().SetEase (Ease.InSine);
		fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("ま、いいわ！\nまた私が颯爽と\n解決するわ！", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 10);

		this.fukidasi.transform.position = this.marisaFukidasiTransform;
		fukidasiText.text = string.Empty;

		this.fukidasiText.DOText ("今回もやる気いっぱい\nだな・・・", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 11);

		this.fukidasi.transform.position = this.reimuFukidasiTransform;
		this.fukidasiText.text = "行くわよ！";
		this.fukidasi.transform.DOJump (new Vector2 (-4, 2), 0.5f, 12, 2).SetEase (Ease.InSine);
		this.reimu.transform.DOJump (new Vector2 (-4, 0), 0.5f, 12, 2).SetEase (Ease.InSine);

		yield return new WaitForSeconds (2);

		//ここからシュート
		Se.Instance.Syoutotu ();

		// Raises the shared Database.cardSum once for each scripted shot; the second raise is with
		// the second shot further down.
		Database.cardSum++;
		this.fukidasiText.text = "負けたーーー";
		// Relative path waypoints scaled by 1.2, i.e. offsets (10.8, 4.2) then (20.4, 3.84) from
		// the bubble's current position, over 2 s.
		this.fukidasi.transform.DOPath (new Vector3[] {
			new Vector3 (9f, 3.5f) * 1.2f,
			new Vector3 (17f, 3.2f) * 1.2f
		}, 2f).SetRelative ().SetEase (Ease.InSine);
		this.reimu.transform.DOPath (new Vector3[] {
			new Vector3 (9f, 1.5f) * 1.2f,
			new Vector3 (17f, 1.2f) * 1.2f
		}, 2f).SetRelative ().SetEase (Ease.InSine);
		// A relative -1800 degrees is five full turns during the 2 s flight.
		this.reimu.transform.DORotate (new Vector3 (0, 0, -1800), 2).SetRelative ().SetEase (Ease.InSine);
		yield return new WaitForSeconds (2);
		touchFlg = true;
		yield return new WaitUntil (() => this.touchInt == 12);

		this.chiruno.transform.DORotate (new Vector3 (0, 180, 0), 2);
		this.fukidasi.transform.position = this.marisaFukidasiTransform;
		fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("・・・・・・・・・・", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 13);
		this.reimu.transform.DOJump (new Vector2 (2, 0), 0.5f, 12, 2.5f).SetEase (Ease.InSine);
		yield return new WaitForSeconds (2.5f);
		this.fukidasi.transform.position = this.reimuFukidasiTransform;
		fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("相変わらず強い・・・\nでも負けるわけには\nいかない！！", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 14);
		this.chiruno.transform.DORotate (new Vector3 (0, 180, 0), 2);
		this.fukidasi.transform.position = this.marisaFukidasiTransform;
		fukidasiText.text = string.Empty;
		// This line has no OnComplete, so touchFlg is not set here; the next step opens only after
		// the timed wait further down.
		this.fukidasiText.DOText ("これ前にも見たぞ・・・", 16).SetSpeedBased ();

		// Starts an endless spawn loop that this script never stops; it ends only when the
		// component stops running, for example on scene change.
		StartCoroutine (reimuInstantiate ());
		this.reimu.transform.DOJump (new Vector2 (-5, 2), 0.5f, 12, 2).SetEase (Ease.InSine);
		yield return new WaitForSeconds (2);
		// Same flight as the first shot but with shorter offsets, (8.7, 1.8) then (17.4, 1.44),
		// starting from the raised position after the jump.
		this.reimu.transform.DOPath (new Vector3[] {
			new Vector3 (7.25f, 1.5f) * 1.2f,
			new Vector3 (14.5f, 1.2f) * 1.2f
		}, 2f).SetRelative ().SetEase (Ease.InSine);
		this.reimu.transform.DORotate (new Vector3 (0, 0, -1800), 2).SetRelative ().SetEase (Ease.InSine);
		Database.cardSum++;
		yield return new WaitForSeconds (2);
		this.touchFlg = true;
		yield return new WaitUntil (() => this.touchInt == 15);
		// chiruno's 5 s jump runs alongside the next lines, and it turns back only after landing.
		this.chiruno.transform.DOJump (new Vector2 (10, 0), 0.5f, 12, 5).SetEase (Ease.InSine).OnComplete (() => {
			this.chiruno.transform.DORotate (new Vector3 (0, 0, 0), 2);
		});
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("霊夢が分身してる・・・\nまたあの戦いが始まるんだな・・・", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 16);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("でもこのままだと\n倒せそうにないし、\n他の奴らも呼ぶか", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 17);

		//説明
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("今から操作説明をする\nからよく聞けよな", 16).SetSpeedBased().OnComplete (() => {
			touchFlg = true;
		});
		// Looked up by name at run time; it slides the group up 2.5 units relative to where it is,
		// with a bounce ease.
		GameObject.Find ("CanvasObjects").transform.DOMoveY (2.5f, 1).SetRelative ().SetEase (Ease.InBounce);
		yield return new WaitUntil (() => this.touchInt == 18);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("前回のをやった人は読み飛ばしても大丈夫だぜ", 16).SetSpeedBased ().OnComplete (() => {
			touchFlg = true;
		});
		yield return new WaitUntil (() => this.touchInt == 19);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("画面をどこでもタップ\nするとキャラクターが\n現れるんだ", 16).SetSpeedBased ().OnComplete (() => {
			touchFlg = true;
		});
		// Enabled while this line is being explained, so the player can try tapping right away.
		this.instantiateFlg = true;
		yield return new WaitUntil (() => this.touchInt == 20);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("キャラクターが\n攻撃すると\nお札が溜まるんだぜ", 16).SetSpeedBased ().OnComplete (() => {
			touchFlg = true;
		});
		// Two yoyo loops tween the colour to red and back again, 4 s in all, to draw the eye to
		// the element named in the line.
		GameObject.Find ("カード個数").GetComponent<SpriteRenderer> ().DOColor (Color.red, 2).SetLoops (2, LoopType.Yoyo);
		yield return new WaitUntil (() => this.touchInt == 21);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("このお札を使って、\n攻撃力をあげたり", 16).SetSpeedBased ().OnComplete (() => {
			touchFlg = true;
		});
		GameObject.Find ("パワーアップ").GetComponent<Image> ().DOColor (Color.red, 2).SetLoops (2, LoopType.Yoyo);
		yield return new WaitUntil (() => this.touchInt == 22);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("他のキャラクターを呼び出したりするんだ", 16).SetSpeedBased ().OnComplete (() => {
			touchFlg = true;
		});
		GameObject.Find ("キャラ開放").GetComponent<Image> ().DOColor (Color.red, 2).SetLoops (2, LoopType.Yoyo);
		yield return new WaitUntil (() => this.touchInt == 23);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("後は実際にやってみてな\n分からない事があったらヘルプを見てくれ", 16).SetSpeedBased ().OnComplete (() => {
			touchFlg = true;
		});
		GameObject.Find ("オプション").GetComponent<Image> ().DOColor (Color.red, 2).SetLoops (2, LoopType.Yoyo);
		yield return new WaitUntil (() => this.touchInt == 24);
		this.fukidasiText.text = string.Empty;
		this.fukidasiText.DOText ("それじゃ、異変を解決\nするために頑張るぜー", 16).SetSpeedBased ().OnComplete (() => {
			touchFlg = true;
		});
		// A relative hop in place lasting 15 s, long enough to last past the last click.
		this.marisa.transform.DOJump (Vector3.zero, 0.5f, 12, 15).SetRelative ().SetEase (Ease.InSine);
		yield return new WaitUntil (() => this.touchInt == 25);
		// Writing the flag makes Awake skip this scene on later runs; the scene change then goes
		// through FadeManager and an analytics event is sent.
		PlayerPrefs.SetInt ("tutorialFlg", 1);
		FadeManager.Instance.LoadLevel ("main", 3);
		SA.Analytics.Google.Manager.Client.SendEventHit ("tutorial", "true","", -1);
	}

	/// <summary>
	/// Both checks read the same button-down, so in the spawn phase one click can advance the
	/// dialogue and also spawn a copy.
	/// </summary>
	void Update () {
		if (Input.GetMouseButtonDown (0) && touchFlg) {
			touchInt++;
			touchFlg = false;
		}

		if (Input.GetMouseButtonDown (0) && instantiateFlg) {
			Instantiate (this.reimuPrefab);
		}
	}

	/// <summary>
	/// Spawns a copy, then waits a random 0.5 to 1 s before the next one, forever.
	/// </summary>
	IEnumerator reimuInstantiate() {
		while (true) {
			Instantiate (this.reimuPrefab);
			yield return new WaitForSeconds (UnityEngine.Random.Range (0.5f, 1f));
		}
	}

	/// <summary>
	/// Shows a confirm dialog; only a true result stores the flag, loads "main" at once without
	/// FadeManager and sends the same analytics event as the normal end, while a false result
	/// leaves the tutorial running.
	/// </summary>
	public void SkipButtonPush() {
		DialogManager.Instance.SetLabel ("OK", "NO", "close");
		DialogManager.Instance.ShowSelectDialog("チュートリアルをスキップしますか？", (bool result) => {
			if(result) {
				PlayerPrefs.SetInt ("tutorialFlg", 1);
				SceneManager.LoadScene ("main");
				SA.Analytics.Google.Manager.Client.SendEventHit ("tutorial", "true","",-1);
			}
		});
		
	}
}
