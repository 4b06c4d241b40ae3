/*
 * Fills the list with 84 boss entries named by index, each showing its sprite from
 * Database.bosses. ChangeBlack recolours them later, and an entry is blacked out when its index
 * exceeds kaisouNow / 2 − 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour {

	[SerializeField]
	RectTransform prefab;

	private static int counter = 0;

	// Use this for initialization
	public void Start () {
		for (int i = 0; i < 84; i++) {
			RectTransform rect = Instantiate (prefab);
			rect.SetParent (transform, false);
			rect.name=i.ToString();
			Image image = rect.transform.FindChild ("EnemyImage").GetComponent<Image>();
			image.sprite = Database.bosses[i];
			// For example, kaisouNow 10 gives 3, so entries 0 to 3 stay visible and 4 onward are
			// black. kaisouNow 0 blacks out all of them.
			if (i > Database.kaisouNow / 2 - 2) {
				image.color = Color.black;
			}
		}
		counter++;
	}

	public void ChangeBlack(){
		if (counter != 0) {
			for (int i = 0; i < 84; i++) {
				Image image = gameObject.transform.FindChild(i.ToString()).FindChild("EnemyImage").GetComponent<Image>();
				if (i > Database.kaisouNow / 2 - 2) {
					image.color = Color.black;
				} else {
					image.color = Color.white;
				}
			}
		}
	}
}
