using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// An enemy floor cell of the tower.
/// </summary>
public class BackgroundCellView : MonoBehaviour {

	public void SetData(ScrollerData data, int kaisou) {
		transform.FindChild ("Text").GetComponent<Text> ().text = (kaisou - 1) + " F";
	}

	/// <summary>
	/// Shows 20 of the newly opened character in this cell. kaihouFlg stays set until every one has
	/// picked its character in Start.
	/// </summary>
	public IEnumerator player20Ins() {
		CharacterUp.kaihouFlg = true;
		for (int i = 0; i < 20; i++) {
			ObjectPool.instance.getPlayer (gameObject);
		}
		yield return null;
		CharacterUp.kaihouFlg = false;
	}
}
