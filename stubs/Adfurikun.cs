// Stand-in for the Adfurikun ad SDK's AdfurikunUtility: ads are a service and are not rebuilt;
// an interstitial is printed.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public void showIntersAd(GameObject sender, int adIndex) { Engine.Print("[ads] interstitial " + adIndex + " shown for " + sender.name); }
}
