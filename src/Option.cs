/*
 * Backs the options screen. Start reads the stored BGM, SE, lightweight-mode and collision-sound
 * settings from PlayerPrefs and shows them. Each button handler flips or advances one setting and
 * writes it to PlayerPrefs and to the matching Database field, so running code sees the change at
 * once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Numerics;
using UnityEngine.UI;

public class Option : MonoBehaviour {

	public Text BgmText;
	public Text SeText;
	public Text syoutotuSeText;
	public Text keiryoText;
	/// <summary>
	/// Found by name in Start. BgmChange relies on a scene object named BGM that carries an
	/// AudioSource.
	/// </summary>
	private GameObject BgmObject;

	// Use this for initialization
	void Start () {
		//シーンからBGMオブジェクトを検索
		BgmObject = GameObject.Find ("BGM");
		//BGMON/OFFの判定
		if (PlayerPrefs.GetInt ("BGM", 0) == 0) {
			// A stored 0 means ON and 1 means OFF, for both BGM and SE.
			BgmText.text = "B G M　ON";
		} else {
			BgmText.text = "B G M　OFF";
		}
		//SEON/OFFの判定
		if (PlayerPrefs.GetInt ("SE", 0) == 0) {
			SeText.text = "S E　ON";
		} else {
			SeText.text = "S E　OFF";
		}
		//軽量化レベルの判定
		if (PlayerPrefs.GetInt ("keiryo", 0) == 0) {
			// Only stored values 0 to 9 are recognised. Any other value leaves the label as it was
			// placed in the scene.
			keiryoText.text = "通常モード";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 1) {
			keiryoText.text = "軽量モード1";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 2) {
			keiryoText.text = "軽量モード2";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 3) {
			keiryoText.text = "軽量モード3";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 4) {
			keiryoText.text = "軽量モード4";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 5) {
			keiryoText.text = "軽量モード5";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 6) {
			keiryoText.text = "軽量モード6";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 7) {
			keiryoText.text = "軽量モード7";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 8) {
			keiryoText.text = "軽量モード8";
		} else if (PlayerPrefs.GetInt ("keiryo", 0) == 9) {
			keiryoText.text = "軽量モード9";
		}
		// The index starts at 0, so the label shows it plus one, giving 1 to 8.
		syoutotuSeText.text = "衝突 S E " + (Database.syoutotuSeFlg + 1);
	}
		
	//BGMボタン操作
	public void BgmChange(){
		if (PlayerPrefs.GetInt ("BGM", 0) == 0) {
			PlayerPrefs.SetInt ("BGM", 1);
			Database.bgmFlg = 1;
			BgmObject.GetComponent<AudioSource> ().Stop();
			BgmText.text = "B G M　OFF";
		} else {
			PlayerPrefs.SetInt ("BGM", 0);
			Database.bgmFlg = 0;
			BgmObject.GetComponent<AudioSource> ().Play();
			BgmText.text = "B G M　ON";
		}
	}
	//SEボタン操作
	public void SeChange(){
		if (PlayerPrefs.GetInt ("SE", 0) == 0) {
			PlayerPrefs.SetInt ("SE", 1);
			Database.seFlg = 1;
			SeText.text = "S E　OFF";
		} else {
			PlayerPrefs.SetInt ("SE", 0);
			Database.seFlg = 0;
			SeText.text = "S E　ON";
		}
	}

	public void SyoutotuSeChange(){
		// Cycles the index 0 to 7 and wraps to 0 when the stored value is 7. The check reads
		// PlayerPrefs while the increment uses Database.syoutotuSeFlg, so the two are expected to
		// hold the same value.
		if (PlayerPrefs.GetInt ("syoutotuSE", 0) < 7) {
			Database.syoutotuSeFlg++;
			PlayerPrefs.SetInt ("syoutotuSE", Database.syoutotuSeFlg);
			syoutotuSeText.text = "衝突 S E " + (Database.syoutotuSeFlg + 1);
		} else {
			Database.syoutotuSeFlg = 0;
			PlayerPrefs.SetInt ("syoutotuSE", Database.syoutotuSeFlg);
			// On wrap this also reloads Database.seFlg from the stored SE setting.
			Database.seFlg = PlayerPrefs.GetInt ("SE", 0);
			syoutotuSeText.text = "衝突 S E " + (Database.syoutotuSeFlg + 1);
		}
	}
		
	//軽量化ボタン操作
	public void KeiryoChange(){
		// Steps the mode 0, 1, … 9 and then back to 0. Any stored value outside 0 to 8 also lands
		// on 0.
		if (PlayerPrefs.GetInt ("keiryo", 0) == 0) {
			PlayerPrefs.SetInt ("keiryo", 1);
			Database.keiryoFlg = 1;
			keiryoText.text = "軽量モード1";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 1){
			PlayerPrefs.SetInt ("keiryo", 2);
			Database.keiryoFlg = 2;
			keiryoText.text = "軽量モード2";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 2){
			PlayerPrefs.SetInt ("keiryo", 3);
			Database.keiryoFlg = 3;
			keiryoText.text = "軽量モード3";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 3){
			PlayerPrefs.SetInt ("keiryo", 4);
			Database.keiryoFlg = 4;
			keiryoText.text = "軽量モード4";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 4){
			PlayerPrefs.SetInt ("keiryo", 5);
			Database.keiryoFlg = 5;
			keiryoText.text = "軽量モード5";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 5){
			PlayerPrefs.SetInt ("keiryo", 6);
			Database.keiryoFlg = 6;
			keiryoText.text = "軽量モード6";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 6){
			PlayerPrefs.SetInt ("keiryo", 7);
			Database.keiryoFlg = 7;
			keiryoText.text = "軽量モード7";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 7){
			PlayerPrefs.SetInt ("keiryo", 8);
			Database.keiryoFlg = 8;
			keiryoText.text = "軽量モード8";
		} else if(PlayerPrefs.GetInt ("keiryo", 0) == 8){
			PlayerPrefs.SetInt ("keiryo", 9);
			Database.keiryoFlg = 9;
			keiryoText.text = "軽量モード9";
		} else {
			PlayerPrefs.SetInt ("keiryo", 0);
			Database.keiryoFlg = 0;
			keiryoText.text = "通常モード";
		}
	}

	/// <summary>
	/// Opens a store page through the platform's URL handler.
	/// </summary>
	public void JishaApplyPush(){
		string url = "https://play.google.com/store/apps/developer?id=Galvorix+Project";
		Application.OpenURL (url);
	}
		
}
