/*
 * Bestiary entry: the GameObject's name is its index, and pressing it opens a detail canvas for
 * that entry while hiding the list.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Numerics;
using UnityEngine.EventSystems;

public class Zukan : MonoBehaviour, IPointerDownHandler {
    public GameObject EnemyDetailCanvas;

    public void OnPointerDown(PointerEventData eventData) {
        // Throws a FormatException if the object name is not an integer.
        int num = int.Parse(gameObject.name);
        // Uses integer division: with kaisouNow 10, entries 0 to 3 open (10 / 2 - 2 = 3).
        if (num <= Database.kaisouNow / 2 - 2) {
            Common.enemyDetailFlg = num;
            GameObject zukanDetail = Instantiate(EnemyDetailCanvas);
            // The list canvas is handed over before it is hidden, because GameObject.Find does not
            // return inactive objects.
            zukanDetail.GetComponent<ZukanDetail>().zukanCanvas = GameObject.Find("ZukanCanvas");
            GameObject.Find("ZukanCanvas").SetActive(false);
        }
    }
}
