/*
 * Handles the share buttons. Each starts a coroutine that logs a Google Analytics event, captures
 * the full screen into a temporary texture after the frame finishes rendering, passes text to
 * UM_ShareUtility, then destroys the texture.
 */
using UnityEngine;
using System.Collections;
using SA.Analytics.Google;
public class Share : MonoBehaviour
{

	/// <summary>
	/// twitter.
	/// </summary>
	public void TwitterButtonPush()
	{
		this.StartCoroutine (PostTwitterScreenshot ());
	}


	/// <summary>
	/// line.
	/// </summary>
	public void LineButtonPush()
	{
		this.StartCoroutine (PostScreenshot ());
	}


	IEnumerator PostTwitterScreenshot()
	{
		//Google Analytics
		Manager.Client.SendEventHit ("share", "twitter", string.Empty, -1);

		// ReadPixels reads the current render target, so waiting for the end of the frame makes
		// the capture include the fully drawn screen.
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		// Screen-sized, RGB24, with no mipmaps; Apply uploads the read pixels before the texture
		// is passed on.
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();

		// The message includes Database.characterLv and is sent together with the captured
		// texture.
		UM_ShareUtility.TwitterShare ("キャラクターを" + Database.characterLv + "体開放したよ！ #東方影魔界2 \n[iPhone] https://app.example/ios \n[Android] https://app.example/android", tex);

		// The texture is destroyed right after the share call returns, freeing its memory.
		Destroy (tex);
	}


	IEnumerator PostScreenshot()
	{
		//Google Analytics
		Manager.Client.SendEventHit ("share", "LINE", string.Empty, -1);

		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();

		UM_ShareUtility.ShareMedia ("東方影魔界2ってアプリを遊んでるよ！", "このゲーム一緒にやらない？ \n[iPhone] https://app.example/ios \n[Android] https://app.example/android");
		Destroy (tex);
	}



}
