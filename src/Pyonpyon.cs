/*
 * Handles the player's ball striking an enemy. The collision hands the enemy root to NormalMode,
 * which removes the ball's collider and computes damage from the character, the enemy's _ketaNum
 * and the lightweight-mode value. It then triggers the player's fly-off, spins the ball, credits
 * cards and lowers the enemy's bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Numerics;
using DG.Tweening;

public class Pyonpyon : MonoBehaviour {

	private int keiryoInt;

	// Use this for initialization
	void Start () {
		// Read once here, so a later lightweight-mode change does not affect this ball.
		keiryoInt = Database.keiryoIntMax [Database.keiryoFlg];
		//フィーバーならエフェクト有効化
		if (Fever.feverFlg) {
			GetComponent<_2dxFX_Ice> ().enabled = true;
		}
	}

	//自キャラが敵とぶつかったとき
	void OnCollisionEnter2D(Collision2D collider){
		// The tagged collider sits on a child, and its parent holds the Enemy component that
		// NormalMode reads.
		if(collider.gameObject.tag == "Enemy"){
			NormalMode(collider.gameObject.transform.parent.gameObject);
		}
	}

	//攻撃ルーチンメソッド
	public  void NormalMode(GameObject enemy) {
		//二度ぶつからないようにコライダーを消す
			Destroy(gameObject.GetComponent<BoxCollider2D>());
		//攻撃するプレイヤー設定
		GameObject player = gameObject.transform.parent.gameObject;
		// The ball's parent is the Player token whose characterId sets the damage.
		int characterId = player.GetComponent<Player>().characterId;
		//ダメージ算出
		int damage = CookieClliker.PlayerDamage(characterId,enemy.GetComponent<Enemy>()._ketaNum,keiryoInt);
		//プレイヤー消去コルーチンと爆発
		player.GetComponent<Player>().PlayerBomb();
		//プレイヤーのたまが回転
		transform.DOLocalRotate(new Vector3(0.0f,0.0f,-1800),0.9f,RotateMode.Fast).SetRelative().SetEase(Ease.Linear);
		//衝突音
		Se.Instance.Syoutotu ();
		//カードを増やす。フィーバーなら増える量2倍
		if (Fever.feverFlg) {
			// Fever divides by 5, not 10, e.g. damage 20 on _ketaNum 3 gives 12 instead of 6.
			Database.cardSum += damage * enemy.GetComponent<Enemy> ()._ketaNum / 5;
		} else {
			// Integer division truncates, so damage 7 on _ketaNum 1 adds 0 cards.
			Database.cardSum += damage * enemy.GetComponent<Enemy> ()._ketaNum / 10;
		}

		//敵にダメージを与える
		enemy.GetComponent<Enemy>().bar.valueCurrent -= damage;
		// Uses the current flag's value, not the keiryoInt cached at Start.
		Database.characterBanSum += Database.keiryoIntMax [Database.keiryoFlg];
	}
}
