/*
 * Keeps a static table from each message name to its handler list. AddListener creates the list on
 * first use and appends to it, Broadcast runs one list, and Cleanup drops every name at once.
 */
using System.Collections.Generic;

/// <summary>
/// 消息中心：按消息名保存监听，广播时依次调用
/// </summary>
public static class Messenger
{
    static Dictionary<string, List<Callback>> eventTable = new Dictionary<string, List<Callback>>();

    //添加监听，同名可有多个
    public static void AddListener(string eventType, Callback handler)
    {
        if (!eventTable.ContainsKey(eventType))
        {
            eventTable[eventType] = new List<Callback>();
        }
        eventTable[eventType].Add(handler);
    }

    //按添加顺序调用该消息的所有监听，没有监听时什么都不做
    public static void Broadcast(string eventType)
    {
        List<Callback> handlers;
        if (eventTable.TryGetValue(eventType, out handlers))
        {
            // Iterating a copy lets a handler add listeners while the broadcast runs; those wait
            // for the next broadcast.
            foreach (Callback handler in handlers.ToArray())
            {
                handler();
            }
        }
    }

    //清除所有监听
    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
