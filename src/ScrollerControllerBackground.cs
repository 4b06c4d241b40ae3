/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScrollerControllerBackground : MonoBehaviour
{
}
