using System.Collections;
using UnityEngine;
using HighlightingSystem;

/// <summary>
/// 阀门爆闪控制
/// </summary>
public class FlashingController : MonoBehaviour
{
    public Color flashingStartColor = Color.blue;
    public Color flashingEndColor = Color.cyan;
    public float flashingFrequency = 2f;

    protected Highlighter h;

    void Awake()
    {
        h = GetComponent<Highlighter>();
        if (h == null)
        {
            h = gameObject.AddComponent<Highlighter>();
        }
    }

    /// <summary>
    /// 开始爆闪
    /// </summary>
    public void StartFlashing()
    {
        h.FlashingOn(flashingStartColor, flashingEndColor, flashingFrequency);
    }

    /// <summary>
    /// 停止爆闪
    /// </summary>
    public void StopFlashing()
    {
        h.FlashingOff();
    }

    /// <summary>
    /// 让obj爆闪time秒后停止
    /// </summary>
    public void StartFlashing(int time, GameObject obj)
    {
        Highlighter oh = obj.GetComponent<Highlighter>();
        if (oh == null)
        {
            oh = obj.AddComponent<Highlighter>();
        }
        oh.FlashingOn(flashingStartColor, flashingEndColor, flashingFrequency);
        StartCoroutine(StopFlashing(time, oh));
    }

    IEnumerator StopFlashing(int time, Highlighter oh)
    {
        yield return new WaitForSeconds(time);
        oh.FlashingOff();
    }
}
