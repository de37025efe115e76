/*
 * PlayerPrefs key names, kept as static strings: the chosen player, gold, best time, and five
 * tuoluo entries.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs 储存
/// </summary>
public class PlayerInfo
{

    //玩家选择的角色
    public static string selectPlayer = "player";

    //玩家的金币
    public static string playerGold = "playerGold";

    //玩家获得的最高分
    public static string playerHighTime = "playerHighTime";

    /// <summary>
    /// One key per index, tuoluo0 to tuoluo4.
    /// </summary>
    public static string tuoluo0 = "tuoluo0";
    public static string tuoluo1 = "tuoluo1";
    public static string tuoluo2 = "tuoluo2";
    public static string tuoluo3 = "tuoluo3";
    public static string tuoluo4 = "tuoluo4";


}
