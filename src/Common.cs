/*
 * Holds two static integer flags, both starting at zero, that any class can read or set.
 */
using UnityEngine;


public class Common : MonoBehaviour
{
    public static int enemyDetailFlg = 0;
    public static int interStitialFlg = 0;
}
