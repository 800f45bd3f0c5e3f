/*
 * Runs frame-driven timers on one persistent MonoBehaviour. Awake publishes the instance and keeps
 * it across scene loads, Register and RegisterAnTimerAfterOn add entries to a dictionary keyed by
 * increasing ids, and each Update checks which timers are due and invokes their callbacks.
 * Deletion never removes entries directly: ids are queued in mDeleteList and purged at the end of
 * the next pass, so removal cannot disturb the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器回调，返回true时计时器结束（isContinue为false时）
/// </summary>
public delegate bool TimeoutDelegate(params object[] args);

/// <summary>
/// Per-timer state: a timer is due once Time.time reaches mStartTime + mTimeout, and mArgs are
/// handed back to the callback unchanged.
/// </summary>
class XTimerInfo
{
    public int   mTimeId;
    public float mStartTime;
    public float mTimeout;
    public TimeoutDelegate mTimeoutCallback;
    public object[] mArgs;

    /// <summary>
    /// When true the timer keeps repeating even if the callback returns true; when false, a true
    /// return ends it.
    /// </summary>
    public bool isContinue;
}


/// <summary>
/// 计时器
/// </summary>
public class QXTimer : MonoBehaviour
{
    /// <summary>
    /// Stays null until Awake runs, so code reading Instance earlier gets null.
    /// </summary>
    private static QXTimer Instans = null;
    public static QXTimer Instance
    {
        get
        {
            return Instans;
        }
    }
    /// <summary>
    /// Ids start at 1 and only increase, so an id is not reused within one instance.
    /// </summary>
    private           int                       mBaseTimerId = 1;
    private Dictionary<int, XTimerInfo>         mTimerDic    = new Dictionary<int, XTimerInfo>();
    private List<int>                           mDeleteList  = new List<int>();
    private void Awake()
    {
        Instans = this;
        GameObject.DontDestroyOnLoad(this);
    }

    private void Update()
    {
        OnActivate();
    }

    /// <summary>
    /// 遍历激活
    /// </summary>
    private void OnActivate()
    {
        // The loop walks a copy, so a callback may register a timer; removals are queued in
        // mDeleteList.
        IEnumerator ori = new List<KeyValuePair<int, XTimerInfo>>(mTimerDic).GetEnumerator();

        while (ori.MoveNext())
        {
            KeyValuePair<int, XTimerInfo> item = (KeyValuePair<int, XTimerInfo>)ori.Current;

            int timerId = item.Key;
            var info    = item.Value;

            //如果这个计时器被记录了，就不会进入计时器判断处理逻辑
            if (mDeleteList.Contains(timerId))
            {
                continue;
            }
            //计时器结束时
            if (Time.time >= info.mStartTime + info.mTimeout)
            {
                // A timer fires at most once per frame even if several periods have passed,
                // because the restart below takes the current time instead of adding mTimeout.
                var isReuse = info.mTimeoutCallback(info.mArgs);
                //如果重用
                if (isReuse && !info.isContinue)
                {
                    mDeleteList.Add(timerId);
                }
                else
                {
                    // Example: registered at 10 with timeout 2, first checked due at 12.02; if it
                    // stays alive its next due time is 14.02.
                    info.mStartTime = Time.time;
                }
            }
        }

        // 移除没有用的计时器
        for (int i = 0; i < mDeleteList.Count; i++)
        {
           
            // An id queued twice is harmless, since Dictionary.Remove on an absent key just
            // returns false.
            mTimerDic.Remove(mDeleteList[i]);
        }
        mDeleteList.Clear();
    }
    public int Register( float timeout, TimeoutDelegate callback,bool isContinue = false, params object[] param)
    {
        var info = new XTimerInfo();
        info.mTimeId            = mBaseTimerId++;
        info.mTimeout           = timeout;
        info.mStartTime         = Time.time;
        info.mTimeoutCallback   = callback;
        info.mArgs              = param;
        //备注:是否继续适用于:true=多个计时器存在;false单个计时器
        info.isContinue = isContinue;
        mTimerDic.Add(info.mTimeId, info);

        return info.mTimeId;
    }

    /// <summary>
    /// 创建一个计时器在这个计时器结束时
    /// </summary>
    public int RegisterAnTimerAfterOn(int whitchTimer, float timeout, TimeoutDelegate callback, params object[] param)
    {
        var info = new XTimerInfo();
        info.mTimeId            = mBaseTimerId++;
        info.mTimeout           = timeout;
        // Counts from the referenced timer's current due time, so if that timer is due at 12 and
        // timeout is 3 the new one fires at 15. An unknown id makes the indexer throw
        // KeyNotFoundException, and isContinue keeps its default of false.
        info.mStartTime         = mTimerDic[whitchTimer].mStartTime + mTimerDic[whitchTimer].mTimeout;
        info.mTimeoutCallback   = callback;
        info.mArgs              = param;
        mTimerDic.Add(info.mTimeId, info);

        return info.mTimeId;
    }


    /// <summary>
    /// 删除指定计时器
    /// </summary>
    public bool Delete(int timerId, bool all = false)
    {
        // An unknown id returns false even when all is true, so nothing is queued.
        if (!mTimerDic.ContainsKey(timerId))
        {
            return false;
        }

        if (all == true)
        {
            // 将所有计时器加入删除列表
            foreach (KeyValuePair<int, XTimerInfo> pair in mTimerDic)
            {
                mDeleteList.Add(pair.Value.mTimeId);
            }
            return true;
        }
        
        mDeleteList.Add(timerId);
        return true;
    }
    private void OnDisable()
    {
        // Queues every timer for removal, but only while timer id 1 is still registered, because
        // of the existence check in Delete.
        Instance.Delete(1, true);
    }
}
