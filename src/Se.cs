/*
 * Keeps a single persistent sound-effect player that other code reaches through Se.Instance. Each
 * play method stays silent unless Database.seFlg is 0.
 */
using UnityEngine;

public class Se : MonoBehaviour
{
	//SE

	private static Se instance;
	public AudioClip enemyBossDestroySe;
	public AudioClip[] syoutotuSe;
	public AudioClip buttonClickSe;

	//コンポーネント取得用変数
	AudioSource audioSource;

	//プロパティ、外部から参照可能でstaticなもの
	public static Se Instance
	{
		get
		{
			// Searches the scene on first use and caches the result; if none exists, it logs an
			// error and returns null.
			if (instance == null)
			{
				instance = (Se)FindObjectOfType(typeof(Se));


				if (instance == null)
				{
					Debug.LogError(typeof(Se) + "is nothing");
				}
			}
			return instance;
		}
	}

	public void Awake ()
	{

		//他のシーンに行っても消さない

		if (this != Instance)
		{
			// Any copy other than the cached instance, such as one in a newly loaded scene,
			// destroys itself before it fetches an AudioSource.
			Destroy(this.gameObject);
			return;
		}

		//シーンが変わっても移動しない

		DontDestroyOnLoad(this.gameObject);

		//コンポーネント取得	
		this.audioSource = this.gameObject.GetComponent<AudioSource>();
	}



	//エネミー死亡SE
	public void EnemyBossDestroy() {
		if(Database.seFlg == 0) {
			// Assigning clip and calling Play replaces whatever the source's main clip is playing,
			// whereas the other methods use PlayOneShot and can overlap.
			this.audioSource.clip = enemyBossDestroySe;
			this.audioSource.Play ();
		}
	}

	public void Syoutotu() {
		if (Database.seFlg == 0) {
			// Database.syoutotuSeFlg must be a valid index into syoutotuSe.
			this.audioSource.PlayOneShot (syoutotuSe [Database.syoutotuSeFlg]);
		}
	}
		
	public void ButtonClick() {
		if (Database.seFlg == 0) {
			this.audioSource.PlayOneShot (this.buttonClickSe);
		}
	}
}
