/*
 * Initializes Unity Ads once at startup and raises Present.moviePrepareFlg so other code can tell
 * ads were set up.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsInitializer : MonoBehaviour {
    [SerializeField]
    bool testMode;

    [SerializeField]
    string androidGameId = "YOUR_ANDROID_GAME_ID";

    [SerializeField]
    string iosGameId = "YOUR_IOS_GAME_ID";

    void Start() {
        string gameId = androidGameId;
        // Skipped when ads are unsupported or already initialized, leaving the flag unchanged.
        if (Advertisement.isSupported && !Advertisement.isInitialized) {
            Advertisement.Initialize(gameId, testMode);
            Present.moviePrepareFlg = true;
        }
    }
}
