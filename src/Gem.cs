/*
 * Moves a spawned gem along a random curved path that drifts left and falls, fades its sprite out
 * over 2.5 seconds, then destroys it once the 5-second path ends.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Gem : MonoBehaviour {

	// Use this for initialization
	private IEnumerator Start () {
		float x = -Random.Range(2f, 4f);
		transform.DOPath(new Vector3[]{new Vector3(x, Random.Range(2f, 4f)), new Vector3(x - 2, -10)},5,PathType.CatmullRom,PathMode.Full3D)
			.SetRelative().SetEase(Ease.OutQuad);
		GetComponent<SpriteRenderer>().DOFade(0,2.5f);
		yield return new WaitForSeconds(5.0f);
		Destroy(gameObject);
	}
	
}
