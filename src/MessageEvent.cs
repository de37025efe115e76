using UnityEngine;

/// <summary>
/// 消息传递接口
/// </summary>
public class MessageEvent
{
    //选择拓落消息
    public static string selectTuoLuoEvt = "SelectTuoLuoEvt";

    //选择item
    public static string selectItemEvt = "selectitem";

    //解锁消息
    public static string unLockEvt = "unlock";
    //选择角色player
    public static string selectPlayerEvt = "SelectPlayerEvt";

    //游戏结束事件
    public static string gameOverEvt = "gameOverEvt";

}
