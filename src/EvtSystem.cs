/*
 * Event names used as Messenger keys; CameraModel broadcasts the found and lost pairs when cards
 * are tracked.
 */
using UnityEngine;

public class EvtSystem
{
    //四个人物的出场
    public static string fourAnimatorFoundEvt = "fourAnimatorFoundEvt";
    //某个标签丢失后四个人物的消失
    public static string fourAnimatorLostEvt = "fourAnimatorLostEvt";
    //爆炸
    public static string baozhaEvt = "baozha";
    //同化（神奇的卡片）
    public static string tonghuaFoundEvt = "tonghuaFound";
    public static string tonghuaLostEvt = "tonghuaLost";

    /// <summary>
    /// This pair is broadcast for the 100jz and 100jf cards.
    /// </summary>
    public static string foundName = "foundName";
    public static string lostName="lostName";

}
