// Stand-in for Ultimate Mobile's game services and sharing (UM_*): sign-in, leaderboards and
// achievements are a service and are not rebuilt. Connect connects; the rest print what they do.
using System;
using UnityEngine;

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager : MonoBehaviour
{
	public static Action OnPlayerConnected;
	public static Action OnPlayerDisconnected;

	public UM_ConnectionState ConnectionSate { get; private set; } = UM_ConnectionState.DISCONNECTED;

	public void Connect()
	{
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Engine.Print("[game service] connected");
		OnPlayerConnected?.Invoke();
	}

	public void SubmitScore(string leaderboardId, long score) { Engine.Print("[game service] score " + score + " to " + leaderboardId); }

	public void UnlockAchievement(string achievementId) { Engine.Print("[game service] achievement " + achievementId + " unlocked"); }

	public void ShowLeaderBoardsUI() { Engine.Print("[game service] leaderboards shown"); }

	public void ShowAchievementsUI() { Engine.Print("[game service] achievements shown"); }
}

public static class UM_ShareUtility
{
	public static void TwitterShare(string status, Texture2D texture)
	{
		Engine.Print("[share] Twitter: " + status + " + screenshot " + texture.width + "x" + texture.height);
	}

	public static void ShareMedia(string caption, string message) { Engine.Print("[share] " + caption + ": " + message); }
}
