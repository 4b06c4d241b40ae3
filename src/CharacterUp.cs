/*
 * Lets the player spend cards to raise the character level, which unlocks the next character up to
 * a cap. The cost and the level persist in PlayerPrefs. Start shows the next character and the
 * current cost. ButtonPush checks the balance, pays, advances the level, raises the cost and
 * refreshes the same display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class CharacterUp : MonoBehaviour
{
    public Text lvText;
    public Text needCardText;
    public Text nextCharacterText;
    public SpriteRenderer nextCharacterSpriteRenderer;
    public GameObject playerObject;
    BigInteger needCard;

    /// <summary>
    /// This flag is static and reset in Start. While it is true, ButtonPush refuses to level up.
    /// </summary>
    public static bool kaihouFlg = false;

    // Start is called before the first frame update
    void Start()
    {
        kaihouFlg = false;

        // Levels 0 through 114 still have a next character at index characterLv. Above that level,
        // the panel is blanked.
        if (Database.characterLv <= 114)
        {
            nextCharacterText.text = "Next:" + Database.characterNames[Database.characterLv];
            nextCharacterSpriteRenderer.sprite = Database.charaSprites[Database.characterLv];
            // The cost is saved as a decimal string and parsed back into a big integer. 40 is the
            // first cost.
            needCard = new BigInteger(PlayerPrefs.GetString("characterUpCard", "40"));
            needCardText.text = "× " + CookieClliker.toJPUnit(needCard);
            lvText.text = "現在のレベル：" + Database.characterLv;
        }
        else
        {
            nextCharacterText.text = string.Empty;
            nextCharacterSpriteRenderer.sprite = null;
            needCard = 0;
            needCardText.text = string.Empty;
            lvText.text = string.Empty;
        }

    }

    public void ButtonPush()
    {
        if (Database.cardSum >= needCard && !kaihouFlg && Database.characterLv <= 114)
        {
            Database.cardSum -= needCard;
            Se.Instance.ButtonClick();
            Database.characterLv++;
            lvText.text = "現在のレベル：" + Database.characterLv;
            PlayerPrefs.SetInt("characterUpLv", Database.characterLv);

            if (Database.characterLv <= 114)
            {
                nextCharacterText.text = "Next:" + Database.characterNames[Database.characterLv];
                nextCharacterSpriteRenderer.sprite = Database.charaSprites[Database.characterLv];
                // The next cost is four times the current one plus 50, so 40 becomes 210 and then
                // 890.
                needCard = CookieClliker.CharacterUpKeikentiryouUp(needCard);
                PlayerPrefs.SetString("characterUpCard", needCard.ToString());
                needCardText.text = "× " + CookieClliker.toJPUnit(needCard);
                // This runs player20Ins on the background cell whose GameObject is named with the
                // number one below kaisouNow.
                StartCoroutine(GameObject.Find((Database.kaisouNow-1).ToString()).GetComponent<BackgroundCellView>().player20Ins());

                SA.Analytics.Google.Manager.Client.SendEventHit("characterOpen", Database.characterLv.ToString());
            }
            else
            {
                // Reaching level 115 leaves no next character, so the panel is blanked, including
                // the level text set just above.
                nextCharacterText.text = string.Empty;
                nextCharacterSpriteRenderer.sprite = null;
                needCardText.text = string.Empty;
                lvText.text = string.Empty;
            }

        }
        else
        {
            print("足りないよ！");
        }
    }
}
