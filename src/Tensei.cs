/*
 * Computes reincarnation bonuses from Database.tekiToubatuSum and shows the current and next tier
 * as text. On a confirmed button press, it saves the accumulated bonuses and reset progress to
 * PlayerPrefs, then reloads the main scene. The button adds the values computed in Start, so it
 * relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tensei : MonoBehaviour {

	public Text _tenseiBounus;
	public Text _tenseiBounusNext;
	/// <summary>
	/// Defaults used when 60 or fewer are defeated; they equal the formula's result at tier 6.
	/// </summary>
	int tenseiAttackPlas = 60;
	int tenseiCardPlas = 20;
	int tenseiCharaMoveSpeadPlas = 20;
	int tenseiFeverInsNumPlas = 100;

	int nextAttack = 0;
	int nextCard = 0;
	int nextChara = 0;
	int nextFever = 0;

	// Use this for initialization
	void Start () {
		// Integer division gives the tier b = defeated / 10; for example, 95 gives 9.
		int tenseiBouns = Database.tekiToubatuSum / 10;

		if(Database.tekiToubatuSum > 60) {
			// With b = 9: attack is 90, and card is 9 / 3 * 10 = 30 (division before
			// multiplication, so it rises only every third tier). Move speed is 20 + 3 * 5 = 35,
			// and fever is 100 + 3 * 10 = 130.
			tenseiAttackPlas = tenseiBouns * 10;
			tenseiCardPlas = tenseiBouns / 3 * 10;
			tenseiCharaMoveSpeadPlas = 20 + ((tenseiBouns - 6) * 5);
			tenseiFeverInsNumPlas = 100 + ((tenseiBouns - 6) * 10);

			// Same formulas at b + 1; for b = 9 that gives 100, 30, 45 and 140.
			nextAttack = (tenseiBouns + 1) * 10;
			nextCard = (tenseiBouns + 1) / 3 * 10;
			nextChara = 20 + (((tenseiBouns + 1) - 6) * 5);
			nextFever = 100 + (((tenseiBouns + 1) - 6) * 10);
		} else {
			// These equal the formulas at tier 7, so the next-tier display lines up with the
			// threshold case.
			nextAttack = 70;
			nextCard = 20;
			nextChara = 25;
			nextFever = 110;
		}

		// With 60 or fewer defeated, the heading still shows b * 10, alongside the default values.
		this._tenseiBounus.text = (tenseiBouns * 10) + "体討伐ボーナス\n" + "攻撃力 + " + tenseiAttackPlas + "%\n"
			+ "お札取得量 + " + tenseiCardPlas + "%\n"
			+ "キャラクター移動速度 + " + tenseiCharaMoveSpeadPlas + "%\n"
			+ "フィーバー時の味方 + " + tenseiFeverInsNumPlas + "人";

		this._tenseiBounusNext.text = ((tenseiBouns + 1) * 10) + "体討伐ボーナス\n" + "攻撃力 + " + nextAttack + "%\n"
			+ "お札取得量 + " + nextCard + "%\n"
			+ "キャラクター移動速度 + " + nextChara + "%\n"
			+ "フィーバー時の味方 + " + nextFever + "人";
	}

	public void TenseiButtonPush() {
		// The button does nothing unless more than 60 are defeated, matching the threshold in
		// Start.
		if(Database.tekiToubatuSum > 60) {
			DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
			DialogManager.Instance.ShowSelectDialog(
				"攻撃力+" + Database.tenseiAttack + "%→+" + (Database.tenseiAttack + tenseiAttackPlas) + "%\n"
				+ "お札取得量+" + Database.tenseiCard + "%→+" + (Database.tenseiCard + tenseiCardPlas) + "%\n"
				+ "移動速度+" + Database.tenseiCharaMove + "%→+" + (Database.tenseiCharaMove + tenseiCharaMoveSpeadPlas) + "%\n"
				+ "フィーバー時の味方+" + Database.tenseiFeverNum + "体→+" + (Database.tenseiFeverNum + tenseiFeverInsNumPlas) + "体\n"
				+ "転生しますか？", 
				(bool result) => {
					if(result) {
						// Only PlayerPrefs are written here; this method does not change any
						// Database fields. Each new bonus total is the current Database value plus
						// the amount computed in Start.
						PlayerPrefs.SetInt("tenseiNum", PlayerPrefs.GetInt("tenseiNum") + 1);
						PlayerPrefs.SetInt("tenseiAttack", Database.tenseiAttack + tenseiAttackPlas);
						PlayerPrefs.SetInt("tenseiCard", Database.tenseiCard + tenseiCardPlas);
						PlayerPrefs.SetInt("tenseiCharaMove", Database.tenseiCharaMove + tenseiCharaMoveSpeadPlas);
						PlayerPrefs.SetInt("tenseiFeverNum", Database.tenseiFeverNum + tenseiFeverInsNumPlas);

						// Resets the card total, levels, enemy HP, counts and costs to their
						// starting values. Some are stored as strings, such as cardSum, tekiHpKeta
						// and the costs.
						PlayerPrefs.SetString("cardSum", "0");

						PlayerPrefs.SetInt("powerUpLv", 1);
						PlayerPrefs.SetInt("characterUpLv", 1);
						PlayerPrefs.SetInt("engunLv", 1);
						PlayerPrefs.SetInt("zouenLv", 1);

						PlayerPrefs.SetInt("tekiMaxHp", 2000000);
						PlayerPrefs.SetString("tekiHpKeta", "1");
						PlayerPrefs.SetInt("tekiRestHp", 2000000);

						PlayerPrefs.SetInt("enemyNum", 0);
						PlayerPrefs.SetInt("tekiToubatuSum", 0);

						PlayerPrefs.SetString("damage", "15");
						PlayerPrefs.SetString("powerUpCard", "40");
						PlayerPrefs.SetString("characterUpCard", "40");
						PlayerPrefs.SetString("engunCard", "1000");
						PlayerPrefs.SetString("zouenCard", "1000000");

						// The scene load comes last, so every PlayerPrefs write happens first.
						FadeManager.Instance.LoadLevelColor ("main", 5, Color.white);
					}
				}
			);
		}
	}

}
