/*
 * Fetches a JSON list of announcements from downloadUrl on Start and shows each one in a select
 * dialog, opening its url if the player accepts. Each id is shown at most twice, counted in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

public class newRelease : MonoBehaviour {

    string res;

    [SerializeField]
    string downloadUrl = "http://203.0.113.10/eimakai2/eimakai2NewRelease.php";

    void Start() {
        DownloadStart();
    }

    public void DownloadStart() {
        StartCoroutine(Download());

    }

    private IEnumerator Download() {
        WWW www = new WWW(downloadUrl);
        yield return www;
        // Any network error ends the download silently with no dialog.
        if (www.error != null) {
            yield break;
        }

        // Expects an array of objects whose id, message and url are strings; any other shape makes
        // the casts throw.
        IList jsonList = (IList)Json.Deserialize(www.text);
        foreach (IDictionary param in jsonList) {
            string id = (string)param["id"];
            string message = (string)param["message"];
            string url = (string)param["url"];
            // The count under "releaseid" plus the id is raised before the dialog appears, so it
            // rises even when the player declines.
            if (PlayerPrefs.GetInt("releaseid" + id, 0) < 2) {
                PlayerPrefs.SetInt("releaseid" + id, PlayerPrefs.GetInt("releaseid" + id, 0) + 1);
                DialogManager.Instance.SetLabel("新しいアプリを見てみる", "興味無し", "Close");
                DialogManager.Instance.ShowSelectDialog(message, (bool result) => {
                    if (result) {
                        Application.OpenURL(url);
                    }
                });
            }
        }
    }

}
