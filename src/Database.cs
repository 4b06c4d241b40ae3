/*
 * Keeps the game's progress in static fields that other scripts read and write directly. The field
 * initializers hold a fresh game's values, and Awake replaces them with what PlayerPrefs has
 * saved. Start counts seconds for as long as the object lives. Going to the background stores the
 * two values that change between explicit saves. Statics outlive a scene, so whatever Awake does
 * not reload keeps its value across a reload of the main scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Numerics;

/// <summary>
/// The game's values, shared as statics. Awake loads the saved ones from PlayerPrefs with the
/// starting values that a rebirth writes, so a reload of the main scene starts from what is saved.
/// </summary>
public class Database : MonoBehaviour {

	//階層。新しいゲームは2階から
	public static int kaisouNow = 2;
	/// <summary>
	/// Both tables have 84 entries, so index i - 1 belongs to boss i; only the first name differs
	/// from the numbered pattern.
	/// </summary>
	public static Sprite[] bosses = Enumerable.Range (1, 84).Select (i => new Sprite { name = "boss" + i }).ToArray ();
	public static string[] enemyNames = Enumerable.Range (1, 84).Select (i => i == 1 ? "チルノ" : "ボス" + i).ToArray ();

	public static BigInteger cardSum = 0;
	public static int gemSum;
	public static int powerLv = 1;
	public static BigInteger playerDamage = 15;
	public static int characterLv = 1;
	/// <summary>
	/// Sized to 115, the same as charaSprites and the player sprites that Scenes builds, so one
	/// index selects a character in all three.
	/// </summary>
	public static string[] characterNames = Enumerable.Range (1, 115).Select (i => i == 1 ? "霊夢" : "キャラクター" + i).ToArray ();
	public static Sprite[] charaSprites = Enumerable.Range (1, 115).Select (i => new Sprite { name = "chara" + i }).ToArray ();
	public static int engunLv = 1;
	public static int zouenLv = 1;

	//軽量化：keiryoFlgのモードでは keiryoIntMax 回のカウントで1体出す
	public static int keiryoInt;
	public static int keiryoFlg;
	/// <summary>
	/// Indexed from 0, so mode 0 counts 1 and mode 9 counts 10.
	/// </summary>
	public static int[] keiryoIntMax = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

	public static int tapSum;
	public static int characterBanSum;
	public static int seFlg;
	public static int bgmFlg;
	public static int syoutotuSeFlg;

	//敵のHPは tekiHpKetaNum で割って持つ
	public static int tekiMaxHp = 2000000;
	public static BigInteger tekiRestHp = 2000000;
	public static BigInteger tekiHpKetaNum = 1;
	public static int tekiToubatuSum;

	//秒
	public static int playTimeSum;
	public static int presentTime;

	public static int baisokuFlg;
	public static int tenseiFlg;
	public static int tenseiAttack;
	public static int tenseiCard;
	public static int tenseiCharaMove;
	public static int tenseiFeverNum;

	//toJPUnitが4桁ごとに入れる単位
	public static string[] kName = ("万億兆京垓杼穰溝澗正載極恒阿那不無abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ" +
		"安以宇衣於加幾久計己左之寸世曽太知川天止奈仁奴祢乃波比不部保末美武女毛也由与良利留礼呂和為恵遠无阿伊宇江於加幾久介己散之須世曽多千川天止奈二奴禰乃八比" +
		"不部保万三牟女毛也由与良利流礼呂和井慧乎").Select (c => c.ToString ()).ToArray ();

	void Awake () {
		cardSum = new BigInteger (PlayerPrefs.GetString ("cardSum", "0"));
		powerLv = PlayerPrefs.GetInt ("powerUpLv", 1);
		characterLv = PlayerPrefs.GetInt ("characterUpLv", 1);
		engunLv = PlayerPrefs.GetInt ("engunLv", 1);
		zouenLv = PlayerPrefs.GetInt ("zouenLv", 1);
		playerDamage = new BigInteger (PlayerPrefs.GetString ("damage", "15"));
		tekiMaxHp = PlayerPrefs.GetInt ("tekiMaxHp", 2000000);
		tekiHpKetaNum = new BigInteger (PlayerPrefs.GetString ("tekiHpKeta", "1"));
		// Read as an int, while tekiHpKeta and damage are read as strings, so the saved remaining
		// HP is limited to int range.
		tekiRestHp = PlayerPrefs.GetInt ("tekiRestHp", 2000000);
		tekiToubatuSum = PlayerPrefs.GetInt ("tekiToubatuSum", 0);
		// A save holding enemyNum 5 gives floor 7, and a missing key gives 2, the same as the
		// initializer.
		kaisouNow = PlayerPrefs.GetInt ("enemyNum", 0) + 2;

		tenseiAttack = PlayerPrefs.GetInt ("tenseiAttack", 0);
		tenseiCard = PlayerPrefs.GetInt ("tenseiCard", 0);
		tenseiCharaMove = PlayerPrefs.GetInt ("tenseiCharaMove", 0);
		tenseiFeverNum = PlayerPrefs.GetInt ("tenseiFeverNum", 0);
		tenseiFlg = PlayerPrefs.GetInt ("tenseiNum", 0);
		baisokuFlg = PlayerPrefs.GetInt ("baisokuFlg", 0);

		// These switches default to 0, which Scenes treats as on for the main BGM.
		bgmFlg = PlayerPrefs.GetInt ("BGM", 0);
		seFlg = PlayerPrefs.GetInt ("SE", 0);
		keiryoFlg = PlayerPrefs.GetInt ("keiryo", 0);
		syoutotuSeFlg = PlayerPrefs.GetInt ("syoutotuSE", 0);
	}

	//プレイ時間とプレゼントまでの時間を1秒ごとに数える
	IEnumerator Start () {
		// Both counters rise once per second of game time and never stop or reset here.
		while (true) {
			yield return new WaitForSeconds (1f);
			playTimeSum++;
			presentTime++;
		}
	}

	//バックグラウンドに行くとき、キーのある途中の値を保存
	void OnApplicationPause (bool pauseStatus) {
		// Saves only when going to the background, never on resume. tekiRestHp must fit in an int
		// at that moment, or int.Parse throws before the save is made.
		if (pauseStatus) {
			PlayerPrefs.SetString ("cardSum", cardSum.ToString ());
			PlayerPrefs.SetInt ("tekiRestHp", int.Parse (tekiRestHp.ToString ()));
		}
	}
}
