/*
 * Shows the card and gem totals as "×" plus CookieClliker.toJPUnit text, redrawing only when a
 * value differs from the last one shown. The leaderboard and achievement buttons open the game
 * service UI, and every second opening also triggers an interstitial ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SA.Common.Pattern;
using System.Numerics;

public class SumCanvas : MonoBehaviour {
	/// <summary>
	/// Static, so the count is shared across all instances and survives scene reloads within the
	/// session.
	/// </summary>
	static int showFlg = 0;

	/// <summary>
	/// カード取得総得数
	/// </summary>
	public Text cardSumText;

	/// <summary>
	/// ジェム総得数
	/// </summary>
	public Text gemText;

	/// <summary>
	/// カードの数
	/// </summary>
	BigInteger oldCardSum = 0;

	/// <summary>
	/// ジェムの数
	/// </summary>
	int oldGemSum = 0;


	// Use this for initialization
	void Start () {
		// Start sets the text directly because the cached values begin at 0, and Update would skip
		// a total that is still 0.
		this.cardSumText.text = "×" + CookieClliker.toJPUnit (Database.cardSum);
		this.gemText.text = "×" + CookieClliker.toJPUnit(Database.gemSum);
	}
	
	// Update is called once per frame
	void Update () {
		//カード枚数
		if (oldCardSum != Database.cardSum) {
			this.cardSumText.text = "×" + CookieClliker.toJPUnit (Database.cardSum);
			oldCardSum = Database.cardSum;
		}

		//ジェムの数
		if (oldGemSum != Database.gemSum) {
			this.gemText.text = "×" + CookieClliker.toJPUnit(Database.gemSum);
			oldGemSum = Database.gemSum;
		}
	}

	public void RanckingButtonPush(){
		// Only a CONNECTED service opens the UI and increments the count. For example, the 1st
		// opening shows no ad, and the 2nd (showFlg 2) starts AdInter.
		if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
			showFlg++;
			if(showFlg % 2 == 0){
				StartCoroutine(AdInter());
			}
		}
	}

	private IEnumerator AdInter() {
		// Waits half a second after the UI call, then shows the ad only if an object named
		// AdfurikunUtility with that component exists.
		yield return new WaitForSeconds(0.5f);
		GameObject adfuriObject = GameObject.Find("AdfurikunUtility");

		if (adfuriObject != null) {
			AdfurikunUtility au = adfuriObject.GetComponent<AdfurikunUtility>();
			if(au != null){
				au.showIntersAd(this.gameObject, 0);
			}
		}
	}

	/// <summary>
	/// Shares showFlg with the leaderboard button, so openings of either kind count toward the same
	/// every-second ad.
	/// </summary>
	public void AchievementButtonPush(){
		if(Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
			showFlg++;
			if(showFlg % 2 == 0){
				StartCoroutine(AdInter());
			}
		}
	}
}
