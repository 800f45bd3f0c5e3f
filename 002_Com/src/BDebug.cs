using UnityEngine;

/// <summary>
/// 方便调用Unity的Debug.Log()。
/// </summary>
public class BDebug : MonoBehaviour
{
    /// <summary>
    /// 设置是否打印。
    /// </summary>
    public bool IsLog;
    /// <summary>
    /// 是否打印。
    /// </summary>
    private static bool isLog;

    void Awake()
    {
        // Logging is off until a BDebug instance exists; with several, the last copy wins.
        isLog = IsLog;
    }

    /// <summary>
    /// 打印。
    /// </summary>
    /// <param name="s"></param>
    public static void Log(object s)
    {
        if (isLog)
        {
            UnityEngine.Debug.Log(s);
        }
    }
    public static void Log(object s, string color)
    {
        if (isLog)
        {
            // Wraps the message in a rich-text colour tag, e.g. "red".
            s = string.Format("<color={0}>{1}</color>", color, s);

            UnityEngine.Debug.Log(s);
        }
    }


    /// <summary>
    /// 格式化打印。
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    public static void LogFormat(string format, params object[] args)
    {
        if (isLog)
        {
            UnityEngine.Debug.LogFormat(format, args);
        }
    }
    /// <summary>
    /// 错误打印。
    /// </summary>
    /// <param name="s"></param>
    public static void LogError(object s)
    {
        // Errors are suppressed too while logging is off.
        if (isLog)
        {
            UnityEngine.Debug.LogError(s);
        }
    }


    /// <summary>
    /// 每帧调用一次
    /// </summary>
    void Update()
    {
        // Copied every frame so toggling IsLog in the inspector takes effect at runtime.
        isLog = IsLog;
    }
}
