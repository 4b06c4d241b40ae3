/*
 * Plays a longer scripted dialogue using the same mechanism: a typing tween's OnComplete sets
 * touchFlg, Update turns one click into a touchInt increment while that flag is set, and Start
 * waits for touchInt to reach each count, seven clicks in all. Between lines it also moves
 * characters, and the bubble jumps alongside a moving speaker by the same offset so it stays above
 * them. One line advances on a timer instead of a click. After the seventh click it loads the main
 * scene and sends an analytics event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;   

public class Chaban5 : MonoBehaviour {
	public GameObject reimu;
	public GameObject marisa;
	public GameObject chiruno;

	public GameObject fukidasi;

	public Text fukidasiText;

	/// <summary>
	/// Cleared on each accepted click, so a second click before the next line finishes typing is
	/// ignored.
	/// </summary>
	bool touchFlg;

	int touchInt;

	Vector2 reimuFukidasiTransform{
		get{
			return new Vector2(reimu.transform.position.x,reimu.transform.position.y+2f);
		}	
	}

	Vector2 marisaFukidasiTransform{
		get{
			return new Vector2(marisa.transform.position.x,marisa.transform.position.y+2f);
		}	
	}

	Vector2 chirunoFukidasiTransform{
		get{
			return new Vector2(chiruno.transform.position.x,chiruno.transform.position.y+2f);
		}	
	}


	IEnumerator Start () {
		reimu.transform.DOJump(new Vector3(14f,0),0.5f,12,2.5f).SetEase(Ease.Linear).SetRelative();
		marisa.transform.DOJump(new Vector3(14f,0),0.5f,12,2.5f).SetEase(Ease.Linear).SetRelative();
		chiruno.transform.DOJump(new Vector3(14f,0),0.5f,12,2.5f).SetEase(Ease.Linear).SetRelative();
		// Matches the 2.5 s hop across, so dialogue starts after the walk ends.
		yield return new WaitForSeconds(2.5f);
		reimu.transform.DORotate(new Vector3(0,0,0),1f);




		fukidasi.transform.position = reimuFukidasiTransform;
		// With SetSpeedBased, 16 is characters per second.
		fukidasiText.DOText("雰囲気がまがまがしく\nなってきたわね", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 1);




		fukidasi.transform.position = marisaFukidasiTransform;
		// Cleared first so no tail of the previous line shows while the new one types.
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("終わりが近いんじゃ\nないか？", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 2);


		fukidasi.transform.position = reimuFukidasiTransform;
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("そうだといいの\nだけれど…", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 3);


		fukidasi.transform.position = chirunoFukidasiTransform;
		fukidasiText.text = string.Empty;
		// No OnComplete here, so touchFlg stays false and clicks during this line are ignored; the
		// fixed wait below advances it.
		fukidasiText.DOText("あたいここらで\n帰ろうかな…", 16f).SetSpeedBased();
		chiruno.transform.DORotate(new Vector3(0,0,0),0.5f).OnComplete(() => {
			chiruno.transform.DOJump(new Vector3(-4f,0),0.5f,2,2f).SetEase(Ease.Linear).SetRelative();
			// Same relative jump as the character, so the bubble stays above it while moving.
			fukidasi.transform.DOJump(new Vector3(-4f,0),0.5f,2,2f).SetEase(Ease.Linear).SetRelative();
		});
		// Covers the 0.5 s turn plus the 2 s jump, with 0.1 s to spare.
		yield return new WaitForSeconds(2.6f);



		fukidasi.transform.position = reimuFukidasiTransform;
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("待ちなさい", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		// touchInt is still 3 here because this count resumes after the timed line.
		yield return new WaitUntil(() => touchInt == 4);




		fukidasi.transform.position = reimuFukidasiTransform;
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("ここまで来たら最後までやりとげてもらうわよ", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		// The bubble jumps the same -6 units with the speaker, so it keeps its anchor over them.
		reimu.transform.DOJump(new Vector3(-6f,0),0.5f,5,1f).SetEase(Ease.Linear).SetRelative();
		fukidasi.transform.DOJump(new Vector3(-6f,0),0.5f,5,1f).SetEase(Ease.Linear).SetRelative();
		yield return new WaitUntil(() => touchInt == 5);

		fukidasi.transform.position = chirunoFukidasiTransform;
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("いーーーやーーー！！！", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 6);




		fukidasi.transform.position = marisaFukidasiTransform;
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("よし、もう少しだ\n頑張ろうぜー！", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		// SetLoops(-1) repeats this in-place hop with no end; nothing in this scene stops it.
		marisa.transform.DOJump(Vector3.zero,0.5f,1,1f).SetEase(Ease.Linear).SetRelative().SetLoops(-1);
		// The 16-unit move starts only after the 1 s turn completes.
		reimu.transform.DORotate(new Vector3(0,180,0),1f).OnComplete(() => {
			reimu.transform.DOJump(new Vector3(16f,0),0.5f,12,5f).SetEase(Ease.Linear).SetRelative();
			chiruno.transform.DOJump(new Vector3(16f,0),0.5f,12,5f).SetEase(Ease.Linear).SetRelative();
		});
		yield return new WaitUntil(() => touchInt == 7);



		// Runs only after the seventh accepted click.
		FadeManager.Instance.LoadLevel("main", 3.0f);
		SA.Analytics.Google.Manager.Client.SendEventHit("chaban5","true");
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) && touchFlg){
			touchInt ++;
			touchFlg = false;
		}
	}
}
