/*
 * Tweens a ScrollRect to its top or bottom over one second with DOTween's default easing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Test : MonoBehaviour {

	public ScrollRect _scrollRect;

	public void UpScroll() {
		// A verticalNormalizedPosition of 1 is the top; DownScroll tweens to 0, the bottom.
		DOTween.To(() => _scrollRect.verticalNormalizedPosition,
			n => _scrollRect.verticalNormalizedPosition = n,
			1,
			1f);
	}

	public void DownScroll() {
		DOTween.To(() => _scrollRect.verticalNormalizedPosition,
			n => _scrollRect.verticalNormalizedPosition = n,
			0,
			1f);
	}
}
