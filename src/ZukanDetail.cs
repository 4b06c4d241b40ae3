/*
 * Detail view for the bestiary entry chosen by Common.enemyDetailFlg: it shows the sprite, name
 * and computed max HP, and any click restores the list canvas and removes the view.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Numerics;
using DG.Tweening;

public class ZukanDetail : MonoBehaviour {
    public RectTransform rect;
    public Text enemyName;
    public Text enemyMaxHp;

    public GameObject zukanCanvas;

    void Start() {

        var image = rect.FindChild("Frame/EnemyImage").GetComponent<Image>();
        image.sprite = Database.bosses[Common.enemyDetailFlg];
        enemyName.text = Database.enemyNames[Common.enemyDetailFlg] + "の影";

        // Starts at 200000 and multiplies once per earlier entry: by 5 for indices 0 to 9, 6 for
        // 10 to 19, then 7, 8 and 15, and 25 from 50 on; entry 2 gives 200000 × 5 × 5 = 5000000.
        BigInteger maxHp = 200000;
        for (int i = 0; i < Common.enemyDetailFlg; i++) {
            if (i >= 50) { maxHp *= 25; } else if (i >= 40) { maxHp *= 15; } else if (i >= 30) { maxHp *= 8; } else if (i >= 20) { maxHp *= 7; } else if (i >= 10) { maxHp *= 6; } else { maxHp *= 5; }
        }
        enemyMaxHp.text = "最大HP\n" + CookieClliker.toJPUnit(maxHp);

    }
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // zukanCanvas must already have been set by the opener, as Zukan does, before the
            // first click.
            zukanCanvas.SetActive(true);
            Destroy(gameObject);
        }


    }
}
