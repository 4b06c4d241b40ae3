/*
 * Keeps one persistent object that pays cards for time spent in the background. Pausing stores the
 * current tick count in PlayerPrefs. Resuming turns the gap into seconds, credits Database.cardSum
 * and shows a dialog. For gaps over 30 minutes the dialog offers a rewarded video. UnityAdsStart
 * then waits for HandleShowResult to set movieEndFlg before paying the same amount again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using SA.Analytics.Google;

public class Houti : MonoBehaviour {

	/// <summary>
	/// Static, so only the first instance survives scene loads, and later copies destroy
	/// themselves.
	/// </summary>
	private static bool createFlg = false;
	private bool movieEndFlg = false;
	private BigInteger getCard = 0;
	 
	void Awake(){
		if (!createFlg) {
			createFlg = true;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (this.gameObject);
		}
	}

	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			//バックグラウンド状態
			Debug.Log("applicationWillResignActive or onPause");
			long nowTimeInt = System.DateTime.Now.Ticks;
			PlayerPrefs.SetString("houtiTime",nowTimeInt.ToString());

		}else{
			Debug.Log("applicationDidBecomeActive or onResume");
			string backTime = PlayerPrefs.GetString("houtiTime",string.Empty);
			if(!backTime.Equals(string.Empty)){
				long backTimeInt = Convert.ToInt64(backTime);
				// Ticks are 100 ns each, so dividing the difference by 10,000,000 gives whole
				// seconds.
				long nowTimeInt = System.DateTime.Now.Ticks;
				//1000万で1秒
				long houtiTime = (nowTimeInt - backTimeInt) / 10000000;
				//5分以上放置してたらカード取得
				if(5 * 60 < houtiTime){
					// Caps the gap at 4,500 seconds. Integer math then pays (playerDamage ×
					// zouenLv × 100) × (seconds / 150). At the cap that is 30 blocks, while 301 to
					// 449 seconds give 2.
					if(houtiTime > 1500 * 3){
						houtiTime = 1500 * 3;
					}
					//取得カード量計算
					getCard = ((Database.playerDamage * Database.zouenLv * 1000) / 10)* (houtiTime / 150);
					//30分以上なら動画を見て2倍
					if(30 * 60 < houtiTime){
						DialogManager.Instance.SetLabel("動画を見る","見ない","Close");
						DialogManager.Instance.ShowSelectDialog(CookieClliker.toJPUnit(getCard) + "枚お札を手に入れた！\nさらに短い動画を見て放置ボーナスを2倍！\n(ロードに時間がかかる場合があります)",(bool result) => {
							if(result){
								StartCoroutine(UnityAdsStart());
							}
						});
					//それ以外はお札のみ
					}else{
						DialogManager.Instance.SetLabel("OK","NO","close");
						DialogManager.Instance.ShowSubmitDialog(CookieClliker.toJPUnit(getCard) + "枚お札を手に入れた！",(bool result) => {
						});
					}
					// Paid before any dialog choice is made. Clearing the stored time keeps one
					// absence from paying twice.
					Database.cardSum += getCard;
					PlayerPrefs.SetString("houtiTime",string.Empty);
				}
			}
		}
	}

	private IEnumerator UnityAdsStart(){
		SA.Analytics.Google.Manager.Client.SendEventHit("reword","houti",string.Empty,-1,false);
		yield return new WaitUntil(() => Advertisement.IsReady("rewardedVideo"));
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult; //コールバック設定
		Advertisement.Show("rewardedVideo", options);
		yield return new WaitUntil(() => movieEndFlg);
		DialogManager.Instance.SetLabel("OK","NO","close");
		DialogManager.Instance.ShowSubmitDialog(CookieClliker.toJPUnit(getCard * 2) + "枚お札を手に入れた！",(bool result) => {
		});
		// getCard was already paid on resume, so this second payment brings the total to the
		// doubled figure shown.
		Database.cardSum += getCard;
		movieEndFlg = false;
	}

	void HandleShowResult(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			movieEndFlg = true;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Debug.Log("Video completed. User rewarded credits.");
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}
}
