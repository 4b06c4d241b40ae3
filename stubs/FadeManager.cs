// Stand-in for the scene-fade package's FadeManager: fades out over half the interval on the
// clock, loads the scene, fades back in. It lives on a kept object, as the package's does.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeManager : MonoBehaviour
{
	static FadeManager instance;
	public float fadeAlpha;
	public Color fadeColor = Color.black;

	public static FadeManager Instance
	{
		get
		{
			if (instance == null) {
				var holder = new GameObject("FadeManager");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<FadeManager>();
			}
			return instance;
		}
	}

	public void LoadLevel(string scene, float interval) { LoadLevelColor(scene, interval, Color.black); }

	public void LoadLevelColor(string scene, float interval, Color color)
	{
		fadeColor = color;
		StartCoroutine(Fade(scene, interval / 2));
	}

	IEnumerator Fade(string scene, float half)
	{
		Engine.Print("[fade] to " + scene);
		for (float t = 0; t < half; t += Time.deltaTime) {
			fadeAlpha = t / half;
			yield return null;
		}
		fadeAlpha = 1;
		SceneManager.LoadScene(scene);
		for (float t = 0; t < half; t += Time.deltaTime) {
			yield return null;
			fadeAlpha = 1 - t / half;
		}
		fadeAlpha = 0;
	}
}
