/*
 * Plays a short scripted dialogue: three characters hop 14 units right together, then one speech
 * bubble is moved above each speaker in turn while its line is typed, and each click advances to
 * the next line. A typing tween's OnComplete sets touchFlg, Update turns one click into a touchInt
 * increment while that flag is set, and Start waits for touchInt to reach the next count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;   

public class Chaban4 : MonoBehaviour {
	public GameObject reimu;
	public GameObject marisa;
	public GameObject chiruno;
	
	public GameObject fukidasi;

	public Text fukidasiText;

	/// <summary>
	/// Set only once the current line has finished typing, so clicks during typing are ignored.
	/// </summary>
	bool touchFlg;

	int touchInt;

	/// <summary>
	/// Bubble anchor 2 units above the character; assigning this Vector2 to a position gives z = 0.
	/// </summary>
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
		// Matches the 2.5 s hop duration, so the first line starts after the walk ends.
		yield return new WaitForSeconds(2.5f);
		reimu.transform.DORotate(new Vector3(0,0,0),1f);
		marisa.transform.DORotate(new Vector3(0,0,0),1f);
		// A relative jump to Vector3.zero hops twice in place over 0.5 s.
		chiruno.transform.DOJump(Vector3.zero,0.5f,2,0.5f).SetEase(Ease.Linear).SetRelative();


		fukidasi.transform.position = chirunoFukidasiTransform;
		// SetSpeedBased makes 16 a typing rate in characters per second, not a duration.
		fukidasiText.DOText("きた！！！快適！！！\nあたいの時代きた！！！", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 1);




		fukidasi.transform.position = marisaFukidasiTransform;
		// Cleared first so no part of the previous line shows while the new one types.
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("うるさいな", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 2);


		fukidasi.transform.position = reimuFukidasiTransform;
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("だまりなさい", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 3);



		fukidasi.transform.position = chirunoFukidasiTransform;
		fukidasiText.text = string.Empty;
		fukidasiText.DOText("…はい", 16f).SetSpeedBased().OnComplete(() => {
			touchFlg = true;
		});
		yield return new WaitUntil(() => touchInt == 4);




		// Runs only after the fourth accepted click.
		FadeManager.Instance.LoadLevel("main", 3.0f);
		SA.Analytics.Google.Manager.Client.SendEventHit("chaban4","true");
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) && touchFlg){
			touchInt ++;
			touchFlg = false;
		}
	}
}
