/*
 * Keyed registry of handlers. Each key holds one combined Action: RegistEvent adds to it,
 * RemoveEvent takes from it, and Execute invokes it. Instances come only from Create, because the
 * constructor is private.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// 事件管理器，在具体的game加进去
/// </summary>
/// <typeparam name="ID"></typeparam>
public class EventDictionary<ID>
{
    Dictionary<ID, System.Action> mBuffer;

    EventDictionary()
    {
        mBuffer = new Dictionary<ID, System.Action>();
    }

    public static EventDictionary<ID> Create()
    {
        return new EventDictionary<ID>();
    }

    /// <summary>
    /// 订阅事件
    /// </summary>
    /// <param name="id"></param>
    /// <param name="act"></param>
    public void RegistEvent(ID id, System.Action act)
    {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id] += act;
        }
        else
        {
            mBuffer.Add(id, act);
        }
    }

    /// <summary>
    /// 取消事件订阅
    /// </summary>
    /// <param name="id"></param>
    /// <param name="act"></param>
    public void RemoveEvent(ID id, System.Action act)
    {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id] -= act;
            // Removing the last handler leaves null, so the key is dropped and Execute then treats
            // it as absent.
            if (mBuffer[id] == null)
            {
                mBuffer.Remove(id);
            }
        }
    }

    /// <summary>
    /// Unknown keys do nothing, and a handler that throws stops the rest of the chain.
    /// </summary>
    public void Execute(ID id)
    {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id]();
        }
    }
}
