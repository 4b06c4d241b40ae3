/*
 * Upgrade button that spends cards to raise zouenLv. The cost is kept in PlayerPrefs as a decimal
 * string, defaulting to 1000000, and each purchase raises it through
 * CookieClliker.ZouenKeikentiryouUp.
 */
using UnityEngine;
using System.Numerics;
using System.Xml.Serialization;
using CreativeSpore.RpgMapEditor;
using UnityEngine.UI;

public class Zouen : MonoBehaviour {
    public Text lvText;
    public Text needCardText;
    private BigInteger needCard;

    void Start() {
        needCard = new BigInteger(PlayerPrefs.GetString("zouenCard", "1000000"));
        needCardText.text = "× " + CookieClliker.toJPUnit(needCard);
        lvText.text = "現在のレベル：" + Database.zouenLv;
    }

    public void ButtonPush() {
        // Nothing is spent unless the full cost is available; otherwise only a message is printed.
        if (Database.cardSum >= needCard) {
            Database.cardSum -= needCard;
            Se.Instance.ButtonClick();
            Database.zouenLv++;
            lvText.text = "現在のレベル：" + Database.zouenLv;
            // Both the new level and the new cost are saved on every purchase, so a restart
            // resumes from them.
            PlayerPrefs.SetInt("zouenLv", Database.zouenLv);
            needCard = CookieClliker.ZouenKeikentiryouUp(needCard);
            PlayerPrefs.SetString("zouenCard", needCard.ToString());
            needCardText.text = "× " + CookieClliker.toJPUnit(needCard);
        } else {
            print("足りないよ！");
        }
    }
}
