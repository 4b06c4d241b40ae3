/*
 * Keeps one persistent object that connects to the game service at startup. Static helpers submit
 * scores to two leaderboards and unlock achievements. Score submission is skipped unless the
 * service reports CONNECTED, while achievement unlocking makes no such check.
 */
using UnityEngine;
using System.Numerics;

public class Ranking : MonoBehaviour {

	private static bool createFlg = false;

	// ゲームオブジェクト生存時に実行される
	void Awake()
	{
		// シーンを遷移してもDestroyされない
		if (!createFlg) {
			DontDestroyOnLoad (this.gameObject);
			createFlg = true;
		//遷移先で既にシングルトンがあったら破壊
		} else {
			Destroy(this.gameObject);
		}
		// Subscribes to the connection events. If the state is already CONNECTED, the handler is
		// also invoked directly.
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
		//Googleサービスにログインしていたらログイン
		if(SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED){
			OnPlayerConnected();
		}
	}
	
	void OnPlayerConnected(){
	}

	void OnPlayerDisconnected() {
	}

	public static void EnemyKillRankingUpdate(int score){
		if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			// While disconnected the score is dropped, and nothing here keeps it for later.
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore ("EnemyKillLeaderboard", score);
		}
	}

	public static void CharacterOpenRankingUpdate(int score){
		if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore ("CharacterOpenLeaderboard", score);
		}
	}
	
	public static void AchievementsPush(string achievementId){
		//実績解除
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement (achievementId);
	}

}
