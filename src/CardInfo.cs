/*
 * Holds the PlayerPrefs key that CameraModel sets to -1 on a countdown timeout or when a different
 * card is found.
 */
using UnityEngine;

public class CardInfo
{
    public static string fourFoundNumber = "fourFoundNumber";
}
