/*
 * After the base singleton Awake, initialises DataControl, ThreeDView, UIView and YiliuControl in
 * that order. On destroy it disposes the first three and clears _update. Physics ticks and focus
 * changes are forwarded to static delegates.
 */
using UnityEngine;
using Manage.Control;
using Common.Controller;

/// <summary>
/// 游戏管理
/// </summary>
public class GameManage : TF_MonoSingleton<GameManage>
{
    public static ApplicationUpdate _update;
    public static ApplicationFocus _OnApplicationOn;

    public OPerateType oPerateType;
    public CurrentWellState wellState;



    protected override void Awake()
    {
        base.Awake();
        DataControl.Instance.Init();
        ThreeDView.Instance.Init();
        UIView.Instance.Init();
        YiliuControl.Instance.Init();
     
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        DataControl.Instance.DisPose();
        UIView.Instance.DisPose();
        ThreeDView.Instance.Dispose();
        _update = null;
    }

    private void OnApplicationFocus(bool isfocus)
    {
        if (_OnApplicationOn!=null)
        {
            _OnApplicationOn(isfocus);
        }
     
    }


    /// <summary>
    /// _update runs at the fixed physics rate, not once per rendered frame.
    /// </summary>
    private void FixedUpdate()
    {
        if (_update != null)
        {
            _update();
        }
    }
}
