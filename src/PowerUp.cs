/*
 * Drives the power-up purchase button. Start loads the current cost from PlayerPrefs, using 40
 * when unset, and shows the level and attack. ButtonPush spends cards, raises Database.powerLv,
 * recomputes damage, and saves the new level and the next cost.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using System.Numerics;
using UnityEngine.UI;

public class PowerUp : MonoBehaviour {

	public Text lvText;
	public Text needCardText;
	private BigInteger needCard;

	// Use this for initialization
	void Start () {
		// The cost is kept as a decimal string. The default of 40 applies until the first purchase
		// saves one.
		needCard = new BigInteger(PlayerPrefs.GetString("powerUpCard","40"));
		needCardText.text = "× " + CookieClliker.toJPUnit(needCard);
		lvText.text = "現在のレベル：" + Database.powerLv + "\t攻撃力：" +　CookieClliker.toJPUnit(Database.playerDamage);
	}

	//ボタン操作
	public void ButtonPush(){
		//培養に必要な量があったら
		if (Database.cardSum >= needCard) {
			//必要な量を所持カード量から減らす
			Database.cardSum -= needCard;
			//ボタン音
			Se.Instance.ButtonClick ();
			//レベルアップ
			Database.powerLv++;
			//プレイヤーのダメージを再計算
			CookieClliker.PlayerDamageCalculation ();
			//レベルと攻撃力の表記を変え
			lvText.text = "現在のレベル：" + Database.powerLv + "\t攻撃力：" +　CookieClliker.toJPUnit(Database.playerDamage);
			//レベルを保存
			PlayerPrefs.SetInt ("powerUpLv", Database.powerLv);
			//必要な量を計算して保存
			needCard = CookieClliker.PowerUpKeikentiryouUp(needCard);
			PlayerPrefs.SetString("powerUpCard",needCard.ToString());
			//必要量を表記
			needCardText.text = "× " + CookieClliker.toJPUnit(needCard);
		//材料が足りない時
		} else {
			print ("足りないよ！");
		}
	}
}
