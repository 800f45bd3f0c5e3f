/*
 * Runs a timed two-stage scenario from a per-frame callback that Init registers on
 * GameManage._update. While isHiddden is true, the timer counts up. Past 30 seconds IsYiliu turns
 * on; past 60 seconds, if IcanJingPen allows, Yiliu is replaced by JingPeng and isHiddden is
 * cleared. When isHiddden is false and Yiliu is active without JingPeng, the timer counts back
 * down, and Yiliu ends at zero. The timer value is broadcast every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 溢流井喷噶控制
/// </summary>
public class YiliuControl
{
    private static YiliuControl _instance;

    public bool IsYiliu;
    public bool IsJingPeng;

    public bool isHiddden = false;
    private float timer;

    public bool IcanJingPen = false;
    public static YiliuControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new YiliuControl();
            }
            return _instance;
        }
    }


    public void Init()
    {
        // Each call adds another subscription to GameManage._update, and every subscription runs
        // Update once per frame.
        GameManage._update += Update;
        IsYiliu = false;
        IsJingPeng = false;
        IcanJingPen = false;
        timer = 0;
    }

    private void Update()
    {

        if (isHiddden)
        {
            timer += Time.deltaTime;

            if (timer > 30)
            {
                // HappenedYiLiu(true) fires only on the frame IsYiliu first becomes true, not on
                // every frame after 30 seconds.
                if (!IsYiliu)
                {
                    HappenedYiLiu(true);
                }

                IsYiliu = true;

                if (timer > 60 && !IsJingPeng && IcanJingPen)
                {
                    // Clearing isHiddden and IcanJingPen makes this switch happen once. For
                    // example, the frame the timer passes 60 hides Yiliu and raises JingPeng.
                    isHiddden = false;
                    IsJingPeng = true;
                    HappenedYiLiu(false);
                    HappenedJingPeng(true);
                    IcanJingPen = false;
                }
            }
        }
        else
        {
            if (!IsJingPeng && IsYiliu)
            {
                // Counts down from wherever counting up stopped; for example, clearing isHiddden
                // at timer 45 leaves 45 seconds until Yiliu ends.
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    timer = 0;
                    IsYiliu = false;
                    HappenedYiLiu(false);
                }
            }
            else
            {
                // After JingPeng, IsJingPeng stays true, so the timer is held at 0 until Init
                // resets the flags.
                timer = 0;
            }
        }
        GlobalEvent.DispatchEvent(PropertyConst.GetYiLiuState, timer);
    }

    /// <summary>
    /// 发生溢流
    /// </summary>
    public void HappenedYiLiu(bool isTrue)
    {
        Debug.LogError("溢流" + isTrue);
        GlobalEvent.DispatchEvent(EventEnum.YiLiuEvent, isTrue);
        // The panel is looked up by hierarchy path on each call; if GameObject.Find returns null,
        // this access throws.
        GameObject.Find("司钻/Canvas (1)").transform.Find("AccidentShowPanel/Text").GetComponent<Text>().text = "发生溢流事故，请及时处理";
        GameObject.Find("司钻/Canvas (1)").transform.Find("AccidentShowPanel").gameObject.SetActive(isTrue);
    }

   public IEnumerator HappenedYiLiuCoroutine(bool isTrue)
    {
        // This class is not a MonoBehaviour, so the coroutine must be started from one. After 10
        // seconds it calls HappenedYiLiu, then logs and dispatches YiLiuEvent again itself.
        yield return new WaitForSeconds(10);
        HappenedYiLiu(isTrue);
        Debug.LogError("溢流" + isTrue);
        GlobalEvent.DispatchEvent(EventEnum.YiLiuEvent, isTrue);
    }

    /// <summary>
    /// 发生井喷
    /// </summary>
    /// <param name="isTrue"></param>
    public void HappenedJingPeng(bool isTrue)
    {
        // Reuses the same panel and text as HappenedYiLiu, and also raises JingPenEvent and
        // RenWuEvent with the same flag.
        GameObject.Find("司钻/Canvas (1)").transform.Find("AccidentShowPanel/Text").GetComponent<Text>().text = "发生井喷事故，请及时逃离现场";
        GameObject.Find("司钻/Canvas (1)").transform.Find("AccidentShowPanel").gameObject.SetActive(isTrue);
        GlobalEvent.DispatchEvent(EventEnum.JingPenEvent, isTrue);
        GlobalEvent.DispatchEvent(EventEnum.RenWuEvent, isTrue);
        Debug.LogError("井喷" + isTrue);
    }
}
