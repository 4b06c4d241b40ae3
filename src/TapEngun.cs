using UnityEngine;
using System.Collections;

public class TapEngun : MonoBehaviour {
	//プレイヤーのオブジェ
	public GameObject playerObject = null;

	int engunLvOld;

	// Use this for initialization
	IEnumerator Start () {
		// Only one touch is registered at a time, so one finger gives one GetMouseButtonDown per
		// tap.
		Input.multiTouchEnabled = false;

		//銃の数を取得
		engunLvOld = Database.engunLv;

		//銃の数分タップインスタンスを生成する
		for (int i = 0; i < Database.engunLv * Database.zouenLv; i++) {
			yield return null;
			StartCoroutine(AutoEngun());
		}
	}

	
	// Update is called once per frame
	void Update () {


		if(Input.GetMouseButtonDown(0))
		{
			Database.tapSum++;

			StartCoroutine(TapInstance());	
		}

		if(engunLvOld != Database.engunLv)
		{
			// When engunLv changes, zouenLv more runs start, however much the level rose.
			for (int i = 0; i < Database.zouenLv; i++) {
				StartCoroutine(AutoEngun());

			}
			engunLvOld = Database.engunLv;
		}
	}

	/// <summary>
	/// タップインスタンス
	/// </summary>
	/// <returns>The instance.</returns>
	private IEnumerator TapInstance(){
		// One tap adds zouenLv counts 0.05 s apart.
		for (int i = 0; i < Database.zouenLv; i++) {
			//オブジェクト生成
			Database.keiryoInt++;
			// A playerObject spawns each time the counter reaches keiryoIntMax[keiryoFlg]. For
			// example, with a max of 5, every fifth count spawns one and resets to 0.
			if (Database.keiryoInt >= Database.keiryoIntMax[Database.keiryoFlg]) {
				Database.keiryoInt = 0;
				Instantiate (playerObject);
			}
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// 通常オートオブジェクト射出
	/// </summary>
	/// <returns>The engun.</returns>
	private IEnumerator AutoEngun(){
		// A count after each random 1.5–3 s delay, for as long as the scene runs.
		while (true) {
			yield return new WaitForSeconds(Random.Range(1.5f, 3f));

			Database.keiryoInt++;
			if (Database.keiryoInt >= Database.keiryoIntMax[Database.keiryoFlg]) {
				Database.keiryoInt = 0;
				Instantiate (playerObject);
			}
		}
	}
}
