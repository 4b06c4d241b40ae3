/*
 * Asks for a store review on the third start. reviewFlg in PlayerPrefs counts starts 0, 1, 2; the
 * prompt shows when it reads 2 and stores 3, after which it never shows again. Accepting grants 10
 * gems before opening the store page, and either choice sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Analytics.Google;

public class Review : MonoBehaviour {

	public static Review Instance;

	void Start () {
		if(Instance == null)
		{
			Instance = this;
			int reviewFlg = PlayerPrefs.GetInt("reviewFlg",0);
			if(reviewFlg == 2){
				reviewFlg++;
				PlayerPrefs.SetInt("reviewFlg",reviewFlg);
				string label = "東方影魔界にレビューをして頂けたら\nダイヤを10個プレゼント！";
				string url = "https://play.google.com/store/apps/details?id=jp.co.telbedex.eimakai2";
				DialogManager.Instance.SetLabel("レビューをする","今はしない","Close");
				DialogManager.Instance.ShowSelectDialog(label,(bool result) => {
					if(result){
						SA.Analytics.Google.Manager.Client.SendEventHit("review","true",string.Empty,-1,false);
						Database.gemSum += 10;
						Application.OpenURL(url);
					}else{
						SA.Analytics.Google.Manager.Client.SendEventHit("review","false",string.Empty,-1,false);
					}
				});
			}else {
				if(reviewFlg < 2){
					reviewFlg++;
					PlayerPrefs.SetInt("reviewFlg",reviewFlg);
				}
			}
		}
		else
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}
	
}
