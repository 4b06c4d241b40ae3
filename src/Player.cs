/*
 * Controls one spawned player token. Start picks its character sprite and schedules removal after
 * 6 seconds. PlayerBomb, called on collision, cancels that timer, flings the token sideways along
 * a relative tween path and removes it through ObjectPool after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Numerics;
using DG.Tweening;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	public GameObject PlayerObject;
	public SpriteRenderer playerSpriteRenderer;
	public Sprite[] playerSprites;
	public int characterId;
	public bool futtobiFlg;
	private Coroutine stopCoroutine;

	// Use this for initialization
	public void Start () {
		//放置開始後６秒後自動消去
		stopCoroutine = StartCoroutine (PlayerTimerDestroy());
		// While a character is being unlocked, the newest one is shown. Otherwise Random.Range's
		// exclusive upper bound gives an index from 0 to characterLv − 1.
		if (CharacterUp.kaihouFlg) {
			//キャラ解放時用のキャラ設定
			characterId = Database.characterLv - 1;
		} else {
			//通常はキャラレベル以下でランダムにキャラ設定
			characterId = Random.Range (0, Database.characterLv);
		}
		playerSpriteRenderer.sprite = playerSprites[characterId];
	}

	//プレイヤー爆発
	public void PlayerBomb(){
		//放置時のスコア演出一定時間自動削除コルーチン取り消し
		StopCoroutine (stopCoroutine);
		futtobiFlg = true;
		transform.DOKill (false);
		// Places the arc's middle point between 190 and 215 local units, relative to the current
		// position.
		float y = Random.Range(3.8f,4.3f) * 50;
		// Even floor numbers send the token right and odd ones left. Either way it ends 1015 units
		// away at its own height offset.
		if(Database.kaisouNow % 2 == 0){
			transform.DOLocalPath (new Vector3[]{
				new Vector3(507.5f, y),
				new Vector3(1015.0f, transform.localPosition.y)
			}, 1.0f, PathType.CatmullRom, PathMode.Full3D, 10).SetRelative ().SetEase(Ease.Linear);
		}else{
			transform.DOLocalPath (new Vector3[]{
				new Vector3(-507.5f, y),
				new Vector3(-1015.0f, transform.localPosition.y)
			}, 1.0f, PathType.CatmullRom, PathMode.Full3D, 10).SetRelative ().SetEase(Ease.Linear);
		}
		StartCoroutine (PlayerDestroy());
	}

	//スコアのオブジェクト破壊
	private IEnumerator PlayerDestroy(){
		yield return new WaitForSeconds (1.5f);
		DOTween.Kill (gameObject, false);
		ObjectPool.instance.releasePlayer (gameObject);
	}

	//スコアのオブジェクト破壊放置用
	private IEnumerator PlayerTimerDestroy(){
		yield return new WaitForSeconds (6.0f);
		DOTween.Kill (gameObject, false);
		ObjectPool.instance.releasePlayer (gameObject);
	}
}
