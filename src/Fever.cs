using UnityEngine;

/// <summary>
/// While feverFlg is set, attacks deal and earn double.
/// </summary>
public class Fever : MonoBehaviour {
	public static bool feverFlg = false;
}
