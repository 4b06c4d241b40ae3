/*
 * Static helpers for the big-number economy: cost growth rules, the per-level attack increase,
 * clamped per-hit damage, and formatting of large numbers with a unit character every four digits.
 */
using UnityEngine;
using System.Numerics;
using System;
using System.Text.RegularExpressions;

public class CookieClliker : MonoBehaviour
{
    /// <summary>
    /// Integer division means small values may not grow: 40 becomes 45, but 6 stays 6.
    /// </summary>
    public static BigInteger PowerUpKeikentiryouUp(BigInteger bifact)
    {
        return bifact + bifact / 7;
    }

    public static BigInteger CharacterUpKeikentiryouUp(BigInteger bifact)
    {
        return bifact * 4 + 50;
    }

    public static BigInteger EngunKeikentiryouUp(BigInteger bifact)
    {
        return bifact * 10000;
    }

    public static BigInteger ZouenKeikentiryouUp(BigInteger bifact)
    {
        return bifact * 1000000;
    }

    /// <summary>
    /// The first matching rule picks the increment for the current powerLv, so 1000 wins over 500
    /// and 100. Level 300 hits the (lv+200)%500 rule with factor 1, and level 800 hits it with
    /// factor 2. The increment is saved as oldPower, so each level's increment builds on the
    /// previous one.
    /// </summary>
    public static void PlayerDamageCalculation()
    {
        int lv = Database.powerLv;

        BigInteger addAmount = 0;
        BigInteger oldpower = new BigInteger(PlayerPrefs.GetString("oldPower", "1"));

        if (lv % 1000 == 0)
        {
            addAmount = oldpower * 90000000;

        }
        else if (lv % 500 == 0)
        {
            addAmount = oldpower * 8000000;
        }
        else if ((lv + 200) % 500 == 0)
        {
            addAmount = oldpower * 500000 * ((lv + 200) / 500);
        }
        else if (lv % 100 == 0)
        {
            addAmount = oldpower * 100000;
        }
        else if (lv % 10 == 0)
        {
            addAmount = oldpower + lv + 10;
        }
        else
        {
            addAmount = oldpower + lv;
        }


        PlayerPrefs.SetString("oldPower", addAmount.ToString());
        Database.playerDamage += addAmount;
        PlayerPrefs.SetString("damage", Database.playerDamage.ToString());

        print("oldPower =" + addAmount);
        print("攻撃力：" + Database.playerDamage);
    }


    public static int PlayerDamage(int characterId, BigInteger ketaNum, int keiryoInt)
    {
        // characterId/3+1 raises the multiplier every three ids: ids 0 to 2 give 1, and id 7 gives
        // 3. The result is clamped to 1..100,000,000 before the fever doubling, so even the
        // doubled value fits in an int.
        BigInteger bibuffer = Database.playerDamage * (characterId / 3 + 1) * keiryoInt / ketaNum;
        if (bibuffer == 0)
        {
            bibuffer = 1;
        }

        if (bibuffer > 100000000)
        {
            bibuffer = 100000000;
        }

        if (Fever.feverFlg)
        {
            bibuffer *= 2;
            return int.Parse(bibuffer.ToString());
        }
        else
        {
            return int.Parse(bibuffer.ToString());
        }
    }

    public static string toJPUnit(BigInteger num)
    {
        string s = num.ToString();
        string val = String.Empty;
        int quotient = 0;
        int j = 0;
        // The loop walks the digits from the right and inserts the next Database.kName entry
        // before every fourth digit, except at the very front. With entries A and B, 100000000
        // becomes 1B0000A0000.
        for (int i = s.Length - 1; i >= 0; i--)
        {
            val = s[i] + val;
            quotient++;
            if (quotient % 4 == 0 && i != 0) val = Database.kName[j++] + val;
        }

        // This matches three leading digit-run-plus-unit pairs and, when found, drops everything
        // after them, keeping only the three largest groups. With fewer than three units there is
        // no match, and the string is kept whole.
        string step1 = "^([^万億兆京垓杼穰溝澗正載極恒阿那不無abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ安以宇衣於加幾久計己左之" +
            "寸世曽太知川天止奈仁奴祢乃波比不部保末美武女毛也由与良利留礼呂和為恵遠无阿伊宇江於加幾久介己散之須世曽多千川天止奈二奴禰乃八比" +
            "不部保万三牟女毛也由与良利流礼呂和井慧乎]+[万億兆京垓杼穰溝澗正載極恒阿那不無abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXY" +
            "Z安以宇衣於加幾久計己左之寸世曽太知川天止奈仁奴祢乃波比不部保末美武女毛也由与良利留礼呂和為恵遠无阿伊宇江於加幾久介己散之須世" +
            "曽多千川天止奈二奴禰乃八比不部保万三牟女毛也由与良利流礼呂和井慧乎]){3}";
        Regex regex = new Regex(step1, RegexOptions.IgnoreCase);
        Match match = regex.Match(val);
        if (match.Value != String.Empty)
        {
            val = match.Value;
        }

        // This strips leading zeros inside a group, so 0123 becomes 123 and 0005 becomes 5.
        string pattern = "0(?=[1-9]\\d\\d)|00(?=[1-9]\\d)|000(?=[1-9])";
        val = Regex.Replace(val, pattern, String.Empty);
        // This then removes all-zero groups together with their unit, so 1B0000A0000 ends as 1B.
        pattern = "0000[万億兆京垓杼穰溝澗正載極恒阿那不無abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ安以宇衣於加幾久計己左之"
            + "寸世曽太知川天止奈仁奴祢乃波比不部保末美武女毛也由与良利留礼呂和為恵遠无阿伊宇江於加幾久介己散之須世曽多千川天止奈二奴禰乃八比"
            + "不部保万三牟女毛也由与良利流礼呂和井慧乎]|0000";
        val = Regex.Replace(val, pattern, String.Empty);

        return val;
    }


}
