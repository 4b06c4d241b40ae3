/*
 * Builds a vertical list of floor cells under this transform and scrolls it into view with a
 * DOTween tween. Start fills at most ten cells ending at Database.kaisouNow. KaisouReset later
 * appends the current floor's cell, may remove an older cell by name, and scrolls again. Both pick
 * the enemy prefab by floor parity and the background by the same modulo-168 bands.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class ScrollNew : MonoBehaviour
{

	public ScrollRect _scrollRect;
	public RectTransform _zakoEnemyCell;
	public RectTransform _bossEnemyCell;
	public RectTransform _noneCell;
	public Sprite[] _backGrounds;

	// Use this for initialization
	void Start()
	{
		// The window covers indices kaisouNow-10 up to kaisouNow-1, clamped at 0. If kaisouNow is
		// 0 or less, the loop does not run and no cells are made.
		int kaisouFirst = Database.kaisouNow - 10;
		if(kaisouFirst < 0)
		{
			kaisouFirst = 0;
		}

		for(int i=kaisouFirst; i < Database.kaisouNow; i++)
		{
			RectTransform item = null;
			BackgroundCellView cellView = null;

			// Only the last two indices get enemy cells; earlier ones get a plain cell labelled
			// with the index. Every cell is named with index+1, so it can later be found by that
			// number.
			if(i < Database.kaisouNow - 2)
			{
				item = Instantiate(_noneCell);
				item.SetParent(this.transform, false);
				item.name = (i + 1).ToString();
				item.transform.FindChild("Text").GetComponent<Text>().text = i + " F";
			} else {
				// An even index means an odd floor number (i+1), which gets the zako prefab;
				// KaisouReset applies the same rule to kaisouNow.
				if(i % 2 == 0)
				{
					item = Instantiate(_zakoEnemyCell);
					item.SetParent(this.transform, false);
					cellView = item.GetComponent<BackgroundCellView>();
					item.name = (i + 1).ToString();
					cellView.SetData(null,i+1);
				} else {
					item = Instantiate(_bossEnemyCell);
					item.SetParent(this.transform, false);
					cellView = item.GetComponent<BackgroundCellView>();
					item.name = (i + 1).ToString();
					cellView.SetData(null,i+1);
				}
			}

			// Index 0 gets the first background, a white tint and an emptied label. Other indices
			// choose by (i % 168) / 30: 0–29 gives 1, 30–59 gives 2, 60–89 gives 3, 90–119 gives 4
			// and 120–167 gives 5. For example, i = 200 gives 32 / 30 = 1, so _backGrounds[2].
			if(i == 0)
			{
				item.GetComponent<Image>().sprite = this._backGrounds[0];
				item.GetComponent<Image>().color = Color.white;
				item.transform.FindChild("Text").GetComponent<Text>().text = string.Empty;
			} else if(i % 168 / 30 == 0) {
				item.GetComponent<Image>().sprite = this._backGrounds[1];
			} else if(i % 168 / 30 == 1) {
				item.GetComponent<Image>().sprite = this._backGrounds[2];
			} else if(i % 168 / 30 == 2) {
				item.GetComponent<Image>().sprite = this._backGrounds[3];
			} else if(i % 168 / 30 == 3) {
				item.GetComponent<Image>().sprite = this._backGrounds[4];
			} else if(i % 168 / 30 == 4 || i % 168 / 30 == 5) {
				item.GetComponent<Image>().sprite = this._backGrounds[5];
			}
		}
		// Tweens to the bottom (0) over one second with OutSine easing.
		this._scrollRect.DOVerticalNormalizedPos(0, 1).SetEase(Ease.OutSine);

	}

	/// <summary>
	/// Coroutine: the new cell is created at once, but its background is set only after waiting
	/// time seconds.
	/// </summary>
	public IEnumerator KaisouReset(float time, string deleteCell)
	{
		RectTransform item = null;
		BackgroundCellView cellView = null;

		if(Database.kaisouNow % 2 == 1)
		{
			item = Instantiate(_zakoEnemyCell);
			item.SetParent(this.transform, false);
			cellView = item.GetComponent<BackgroundCellView>();
		} else {
			item = Instantiate(_bossEnemyCell);
			item.SetParent(this.transform, false);
			cellView = item.GetComponent<BackgroundCellView>();
		}
		item.name = Database.kaisouNow.ToString();
		cellView.SetData(null,Database.kaisouNow);

		yield return new WaitForSeconds(time);

		// Uses the same bands as Start with index kaisouNow-1 but without the index-0 case, so
		// _backGrounds[0] is never chosen here.
		if((Database.kaisouNow - 1) % 168 / 30 == 0) {
			item.GetComponent<Image>().sprite = this._backGrounds[1];
		} else if((Database.kaisouNow - 1) % 168 / 30 == 1) {
			item.GetComponent<Image>().sprite = this._backGrounds[2];
		} else if((Database.kaisouNow - 1) % 168 / 30 == 2) {
			item.GetComponent<Image>().sprite = this._backGrounds[3];
		} else if((Database.kaisouNow - 1) % 168 / 30 == 3) {
			item.GetComponent<Image>().sprite = this._backGrounds[4];
		} else if((Database.kaisouNow - 1) % 168 / 30 == 4 || (Database.kaisouNow- 1) % 168 / 30 == 5) {
			item.GetComponent<Image>().sprite = this._backGrounds[5];
		}

		// deleteCell must be an integer string, or int.Parse throws. A value of 0 or less skips
		// the deletion and the position reset, leaving only the final tween.
		int deleteCellNum = int.Parse(deleteCell);
		if(deleteCellNum > 0)
		{
			// GameObject.Find returns the first active object with that name, which matches the
			// floor-number names given to cells. Jumping to 0.21 before tweening gives the final
			// scroll a fixed starting point.
			Destroy(GameObject.Find(deleteCell));
			this._scrollRect.verticalNormalizedPosition = 0.21f;
		}
		this._scrollRect.DOVerticalNormalizedPos(0, 1).SetEase(Ease.OutSine);
	}
}
