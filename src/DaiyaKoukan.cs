/*
 * Gem shop that trades 5 gems for a card amount scaled by attack and zouenLv, and sells the
 * double-speed button for 100 gems. Both trades confirm through a dialog and take gems only on
 * YES.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class DaiyaKoukan : MonoBehaviour
{
    public GameObject _baisokuBuyObject;
    public GameObject _baisokuButtonObject;

    public Text _ofudaNumText;
    BigInteger getCardNum;

    public void RefreshText()
    {
        // Multiplying by 1000 before dividing by 5 keeps the integer result exact: damage 3 at
        // zouenLv 2 yields 1200.
        getCardNum = Database.playerDamage * Database.zouenLv * 1000 / 5;
        _ofudaNumText.text = CookieClliker.toJPUnit(getCardNum) + "枚お札を入手";

        // The double-speed offer is hidden once more than 84 enemies are recorded, once the button
        // is owned, or while tenseiFlg is 0.
        if (PlayerPrefs.GetInt("enemyNum",0) > 84 || Database.baisokuFlg == 1 || Database.tenseiFlg == 0)
        {
            _baisokuBuyObject.SetActive(false);

        }
    }

    public void OfudaKoukanButtonPush()
    {
        if (Database.gemSum >= 5)
        {
            DialogManager.Instance.SetLabel("YES", "NO", "Close");
            // The callback reads getCardNum when it runs, so the amount is whatever RefreshText
            // last computed, which is zero before its first call.
            DialogManager.Instance.ShowSelectDialog(CookieClliker.toJPUnit(getCardNum) + "枚をダイヤ5個と交換しますか？", (result) =>
            {
                if (result)
                {
                    Database.gemSum -= 5;
                    Database.cardSum += getCardNum;
                }

            });
        }

    }

    public void BaisokuBuyButtonPush()
    {
        if (Database.gemSum >= 100 && Database.baisokuFlg == 0)
        {
            DialogManager.Instance.SetLabel("YES", "NO", "Close");
            DialogManager.Instance.ShowSelectDialog("倍速ボタンを入手しますか？", (result) =>
            {
                if (result)
                {
                    Database.gemSum -= 100;
                    // The flag is set both in PlayerPrefs and in Database, so the purchase
                    // persists and takes effect at once.
                    PlayerPrefs.SetInt("baisokuFlg", 1);
                    Database.baisokuFlg = 1;

                    _baisokuButtonObject.SetActive(true);
                }

            });
        }
    }
}
