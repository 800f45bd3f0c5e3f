using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// UI的参数基类
/// </summary>
public class UIArgs : EventArgs
{ 
}
/// <summary>
/// ui基类
/// </summary>
public abstract class BaseUI
{
    /// <summary>
    /// UI的名称，资源名称也是这个
    /// </summary>
    public string UIName                 { get; set; }
    /// <summary>
    /// UI在场上UIRoot下的挂点类型
    /// </summary>
    public Transform uiRoot              { get; set; }
    
    public GameObject uiObjt             { get; set; }

    /// <summary>
    /// 参数对象，在构造时传入，这个对象的类型固定且是跟子级自己的
    /// </summary>
    protected UIArgs _uiArgs             { get; set; }
    /// <summary>
    /// UI类型，ForceCloseOther意味着打开这个UI之前先把其他类型的UntouchableUI都关了，其他的不变
    /// </summary>
    public virtual TypeUI selfType
    {
        // Subclasses override this to change how opening them affects other UIs.
        get { return TypeUI.None; }
    }

    #region 生命周期周期
    /// <summary>
    /// 在manager中调用OpenUI时调用
    /// </summary>
    public virtual void             OnOpen() { }
    /// <summary>
    /// 每次更新UI都调用本函数
    /// </summary>
    public virtual void             OnUpdate() { }
    /// <summary>
    /// 上一个UI被Push过来调用，或者自己是个3D的层级，第二个3D层级被打开调用
    /// </summary>
    public virtual void             OnHide() { }
    /// <summary>
    /// 初始化UI
    /// </summary>
    public abstract void            InitUI();
    /// <summary>
    /// 给界面赋值操作
    /// </summary>
    public abstract void            InitData(UIArgs args);
    /// <summary>
    /// UI系统。析构函数
    /// </summary>
    public abstract void            Dispose();

    #endregion

}

/// <summary>
/// UI类型
/// </summary>
public enum TypeUI
{
    /// <summary>
    /// Value returned by BaseUI.selfType when a subclass does not override it.
    /// </summary>
    None,
    /// <summary>
    /// 不能对其他界面操作
    /// </summary>
    UntouchableUI,
    /// <summary>
    /// 可以对其他结果操作但要关闭其他界面
    /// </summary>
    ForceCloseOther,
    StartUI,
    FirstLoginUI,
    LoginUI,
    SelectModeUI,
    SelectYiLiuModeUI,
    HintUI,
    MainUI,
    LoadingUI,
    /// <summary>
    /// 空界面，与None同值
    /// </summary>
    NULL = None,
}
