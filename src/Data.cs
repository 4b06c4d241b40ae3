/*
 * Statistics panel. On enable, it fills each Text from Database and records the values shown.
 * Update rewrites a Text only when its Database value differs from that record. A coroutine
 * redraws the play time once per second because that value changes continuously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Numerics;
using UnityEngine.UI;

public class Data : MonoBehaviour
{
	public Text maxHpText;
	public Text restHpText;
	public Text ToubatuNumText;
	public Text CharacterBanSumText;
	public Text PlaySumText;
	public Text TapSumText;

	int maxHpOld;
	BigInteger restHpOld;
	int toubatuOld;
	int characterBanOld;
	int tapSumOld;

   	void OnEnable()
	{
		// HP is stored divided by tekiHpKetaNum, so multiplying by it restores the full value
		// before formatting.
		maxHpText.text = "ボスの最大HP：" + CookieClliker.toJPUnit(Database.tekiMaxHp * Database.tekiHpKetaNum);
		restHpText.text = "ボスの残りHP：" + CookieClliker.toJPUnit(Database.tekiRestHp * Database.tekiHpKetaNum);
		ToubatuNumText.text = "敵の討伐数：" + Database.tekiToubatuSum + "体";
		CharacterBanSumText.text = "散っていった仲間の数：" + Database.characterBanSum;

		// playTimeSum is read as seconds, so 3725 shows as 1 hour, 2 minutes and 5 seconds.
		PlaySumText.text = "総プレイ時間："+string.Format("{0:0}時間 {1:0}分 {2:0}秒",
								(Database.playTimeSum / 60 / 60), (Database.playTimeSum / 60 % 60),
								(Database.playTimeSum % 60));

		TapSumText.text= "総タップ数　：" + Database.tapSum + "回";

		// These snapshots let Update skip rebuilding strings on frames where nothing changed.
		maxHpOld = Database.tekiMaxHp;
		restHpOld = Database.tekiRestHp;
		toubatuOld = Database.tekiToubatuSum;
		characterBanOld = Database.characterBanSum;
		tapSumOld = Database.tapSum;

		StartCoroutine(PlayTimeSum());
	}

	void Update()
	{
		if (maxHpOld != Database.tekiMaxHp)
		{
			maxHpText.text = "ボスの最大HP：" + CookieClliker.toJPUnit(Database.tekiMaxHp * Database.tekiHpKetaNum);
			maxHpOld = Database.tekiMaxHp;
		}

		if (restHpOld != Database.tekiRestHp)
		{
			restHpText.text = "ボスの残りHP：" + CookieClliker.toJPUnit(Database.tekiRestHp * Database.tekiHpKetaNum); 
			restHpOld = Database.tekiRestHp;
		}

		if (toubatuOld != Database.tekiToubatuSum)
		{
			ToubatuNumText.text = "敵の討伐数：" + Database.tekiToubatuSum+"体";
			toubatuOld = Database.tekiToubatuSum;
		}

		if (characterBanOld != Database.characterBanSum)
		{
			CharacterBanSumText.text = "散っていった仲間の数：" + Database.characterBanSum;
			characterBanOld = Database.characterBanSum;
		}

		if (tapSumOld != Database.tapSum)
		{
			TapSumText.text = "総タップ数　：" + Database.tapSum + "回";
			tapSumOld = Database.tapSum;
		}

	}

	IEnumerator PlayTimeSum()
	{
		// The loop runs until Unity stops the coroutine, for example when the GameObject is
		// deactivated.
		while (true)
		{
			PlaySumText.text = "総プレイ時間：" + string.Format("{0:0}時間 {1:0}分 {2:0}秒",
								(Database.playTimeSum / 60 / 60), (Database.playTimeSum / 60 % 60),
								(Database.playTimeSum % 60));
			yield return new WaitForSeconds(1f);
		}

	}

}
