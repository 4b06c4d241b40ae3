/*
 * Creates player objects from playerPrefab under a given cell and destroys them on release.
 * instance searches the scene on every access instead of keeping the result.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour {

	private static ObjectPool _instance;

	public GameObject playerPrefab;
	private int playerNum;

	public static ObjectPool instance{
		get {
			_instance = (ObjectPool)FindObjectOfType (typeof(ObjectPool));
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
	}

	public GameObject getPlayer(GameObject cellObject){
		GameObject obj = Instantiate (playerPrefab);
		obj.transform.SetParent (cellObject.transform, false);
		obj.name = "player" + playerNum.ToString();
		return obj;
	}

	public void releasePlayer(GameObject obj){
		Destroy (obj);
	}
}
