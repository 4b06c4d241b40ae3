/*
 * Runs a gift button that appears once Database.presentTime passes 300 seconds. After a completed
 * rewarded video it grants 5 gems and resets the timer. PresentButtonPush acts only when an ad is
 * ready and moviePrepareFlg is set. It starts MovieStart before showing the ad, so that coroutine
 * is already waiting when HandleShowResult sets the shared static movieEndFlg.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.UI;
using SA.Analytics.Google;

public class Present : MonoBehaviour {

	public int rewardQty = 250;
	private bool rendererFlg = false;
	public static bool moviePrepareFlg = false;
	public static bool movieEndFlg = false;
	private GameObject adfuriObject;

	void Start () {
		//5分経っていなければ見えないようにする
		if (Database.presentTime < 5*60) {
			// Hidden below 300 seconds. Update reveals it only above 300, so at exactly 300
			// neither branch changes it.
			gameObject.GetComponent<Image> ().enabled = false;
			gameObject.GetComponent<Button> ().enabled = false;
			rendererFlg = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//5分経ったら見えるようにする
		if (Database.presentTime > 5 * 60) {
			// rendererFlg makes the reveal run once instead of every frame.
			if (rendererFlg == false) {
				gameObject.GetComponent<Image> ().enabled = true;
				gameObject.GetComponent<Button> ().enabled = true;
				rendererFlg = true;
			}
		}
	}

	public void PresentButtonPush(){
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult; //コールバック設定
			if (moviePrepareFlg) {
				DialogManager.Instance.SetLabel("OK","NO","close");
				DialogManager.Instance.ShowSelectDialog("動画を見てダイヤを5個GET！",(bool result) => {
					if(result){
						//動画開始
						SA.Analytics.Google.Manager.Client.SendEventHit("reword","present",string.Empty,-1,false);
						StartCoroutine(MovieStart());
						Advertisement.Show("rewardedVideo", options);
					}
				});
			}
		}
	}

	private IEnumerator MovieStart(){
		yield return new WaitUntil(() => movieEndFlg);
		DialogManager.Instance.SetLabel("OK","NO","close");
		DialogManager.Instance.ShowSubmitDialog("ダイヤを5個手に入れた！",(bool result) => {
		});
		Database.gemSum += 5;
		// Resetting presentTime and hiding the button restarts the 5-minute wait.
		Database.presentTime = 0; 
		rendererFlg = false;
		gameObject.GetComponent<Image> ().enabled = false;
		gameObject.GetComponent<Button> ().enabled = false;

		// Cleared so the next MovieStart waits for a new video.
		movieEndFlg = false;
	}
		
	void HandleShowResult(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			movieEndFlg = true;
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Debug.Log("Video completed. User rewarded " + rewardQty + " credits.");
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}

	void MovieRewardCallback(ArrayList vars){
	}
}
