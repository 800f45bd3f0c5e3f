namespace Common.Controller
{
    /// <summary>
    /// 每个FixedUpdate调用
    /// </summary>
    public delegate void ApplicationUpdate();

    /// <summary>
    /// 程序获得或失去焦点
    /// </summary>
    public delegate void ApplicationFocus(bool isFocus);
}
