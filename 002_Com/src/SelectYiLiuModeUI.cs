/*
 * Drives the screen for picking one of three SelectYiLiuMode values (起钻, 下钻, 钻进). Each of the
 * three buttons stores its mode on GameInit and at once calls OnNextOKClick, which opens LoadingUI
 * with the scene of the same name and closes this screen. OKNextBtn repeats that load with
 * whatever mode is already stored, and OKUptBtn goes back to FirstLoginUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectYiLiuModeUI : BaseUI
{
    private Button qizuanBtn;//起钻
    private Button xiazuanBtn;//下钻
    private Button zuanjinBtn;//钻进
    private Button OKNextBtn;
    private Button OKUptBtn;
    public override TypeUI selfType
    {
        get { return TypeUI.SelectYiLiuModeUI; }
    }

    /// <summary>
    /// 初始化UI相关东东
    /// </summary>
    public override void InitUI()
    {
        qizuanBtn = uiRoot.Find("qizuanBtn").GetComponent<Button>();
        xiazuanBtn = uiRoot.Find("xiazuanBtn").GetComponent<Button>();
        zuanjinBtn = uiRoot.Find("zuanjinBtn").GetComponent<Button>();
        OKNextBtn = uiRoot.Find("OKNextBtn").GetComponent<Button>();
        OKUptBtn = uiRoot.Find("OKUptBtn").GetComponent<Button>();

        InitUIEvent();
    }

    private void InitUIEvent()
    {
        qizuanBtn.onClick.AddListener(() => { OnSelectClickEvent((int)SelectYiLiuMode.起钻); });
        xiazuanBtn.onClick.AddListener(() => { OnSelectClickEvent((int)SelectYiLiuMode.下钻); });
        zuanjinBtn.onClick.AddListener(() => { OnSelectClickEvent((int)SelectYiLiuMode.钻进); });
        OKNextBtn.onClick.AddListener(OnNextOKClick);
        OKUptBtn.onClick.AddListener(OKUptBtnClick);
    }

    private void OKUptBtnClick()
    {
        UIMgr.GetInstance().OpenUI(TypeUI.FirstLoginUI);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectYiLiuModeUI);
    }

    public override void InitData(UIArgs args)
    {
    }

    /// <summary>
    /// 模式选择模块
    /// </summary>
    /// <param name="selectIndex"></param>
    void OnSelectClickEvent(int selectIndex)
    {
        // The mode is stored first because OnNextOKClick reads it from GameInit, not from a
        // parameter.
        GameInit.GetInstance().yiliuMode = (SelectYiLiuMode)selectIndex;
        OnNextOKClick();
    }
    public override void Dispose()
    {
    }
    public void OnNextOKClick()
    {
        LoadingArgs largs = new LoadingArgs();
        // Each mode maps to the scene with the identical name. For any other stored value,
        // LoadSceneName keeps whatever LoadingArgs starts with, yet LoadingUI is still opened and
        // this screen closed.
        switch (GameInit.GetInstance().yiliuMode)
        {
            case SelectYiLiuMode.起钻:
                largs.LoadSceneName = "起钻";
                break;
            case SelectYiLiuMode.下钻:
                largs.LoadSceneName = "下钻";
                break;
            case SelectYiLiuMode.钻进:
                largs.LoadSceneName = "钻进";
                break;
        }
        UIMgr.GetInstance().OpenUI(TypeUI.LoadingUI, largs);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectYiLiuModeUI);
    }
}
