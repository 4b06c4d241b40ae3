using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Unity creates MonoBehaviours itself, so this constructor does not run user setup.
/// </summary>
public class ScrollerControllerBackground : MonoBehaviour
{

	public ScrollerControllerBackground()
	{
	}
}
