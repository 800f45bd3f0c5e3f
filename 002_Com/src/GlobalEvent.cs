using System.Collections.Generic;

public delegate void EventHandle(params object[] args);

/// <summary>
/// 全局事件：按键（字符串或枚举）注册、派发、移除
/// </summary>
public static class GlobalEvent
{
    private static Dictionary<object, List<EventHandle>> eventDic = new Dictionary<object, List<EventHandle>>();
    private static List<EventHandle> onceList = new List<EventHandle>();

    /// <param name="isOnce">为true时派发一次后移除</param>
    public static void AddEvent(object key, EventHandle handle, bool isOnce = false)
    {
        if (!eventDic.ContainsKey(key))
        {
            eventDic.Add(key, new List<EventHandle>());
        }
        eventDic[key].Add(handle);
        if (isOnce)
        {
            onceList.Add(handle);
        }
    }

    public static void RemoveEvent(object key, EventHandle handle)
    {
        if (eventDic.ContainsKey(key))
        {
            eventDic[key].Remove(handle);
        }
    }

    /// <summary>
    /// 移除该键的所有事件
    /// </summary>
    public static void RemoveEvent(object key)
    {
        eventDic.Remove(key);
    }

    public static void RemoveAllEvent()
    {
        eventDic.Clear();
        onceList.Clear();
    }

    public static void DispatchEvent(object key, params object[] args)
    {
        if (!eventDic.ContainsKey(key))
        {
            return;
        }
        foreach (EventHandle handle in eventDic[key].ToArray())
        {
            if (onceList.Remove(handle))
            {
                eventDic[key].Remove(handle);
            }
            handle(args);
        }
    }
}
