/*
 * Drives the mode-selection screen of a Unity UI built on BaseUI. InitUI looks up buttons under
 * uiRoot by child path and attaches click handlers. The three mode buttons store a SelectOperMode
 * on GameInit and then reveal the matching sub-panel (FirstSelectBg, AccidentBg or EquipmentBg),
 * whose own buttons open LoadingUI with a scene name and close this screen. Topic buttons on
 * FirstSelectBg either load a PDF into the viewer on SecondSelectBg or start a scene load. Every
 * handler relies on fields that InitUI fills, so InitUI has to run before any click arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectModeUI : BaseUI
{
    private Button TechnologyLearningBtn;//进入技术学习
    private Button SDAndDCSOperateBtn;//进入钻进与DCS操作系统
    private Button EquipmentToLearnBtn;//进入设备认知
    private Button OKNextBtn;
    private Button OKUptBtn;
    private Button HSEBtn;
    private Button operationProcessBtn;//操作规程
    private Button 井控概念;
    private Button 井控相关概念;
    private Button 井控相关基本理论;
    private Button 井控工作特点;
    private Button 对井控工作的正确认识;
    private Button 压力;
    private Button 静液压力;
    private Button 压力梯度;
    private Button 地层压力;
    private Button 上覆岩层压力和基岩应力;
    private Button 地层破裂压力;
    private Button 波动压力及环空流动阻力;
    private Button 井底压力;
    private Button 地层与井眼间的压力平衡关系;
    private Button 确定钻井液密度;
    private Button 波动压力对井底压力的影响;
    private Button 激动压力的影响因素;
    private Button 气侵对井底压力的影响;
    private Button lawsAndRegulationBtn;
    private Button CraftKnowledgeBtn;
    private Button regulatoryFrameworkBtn;
    private Button laborKnowlegdeBtn;
    private Button environmentalKnowlegdeBtn;
    private Button FireEquipmentBtn;
    private Button emergencyProcessBtn;
    private Button textInterpretationBtn;
    private Button videoInterpretationBtn;
    private Button ReturnBtn;
    /// <summary>
    /// Panel that holds the topic buttons; it is shown again when the PDF viewer is closed.
    /// </summary>
    private Transform FirstSelectBg;
    /// <summary>
    /// Panel that holds the PDFViewer and the "second" panel with the text and video parts.
    /// </summary>
    private Transform SecondSelectBg;
    /// <summary>
    /// _text and _video are shown one at a time by OpenText and OpenVideo.
    /// </summary>
    private Transform _text;
    private Transform _video;
    /// <summary>
    /// Close button inside the PDFViewer hierarchy; it takes the user from the viewer back to the
    /// topic list.
    /// </summary>
    private Button ClosePDFPanelBtn;
    public override TypeUI selfType
    {
        get { return TypeUI.SelectModeUI; }
    }

    /// <summary>
    /// 初始化UI相关东东
    /// </summary>
    public override void InitUI()
    {
        // Transform.Find returns null for a missing path, so a renamed child makes the
        // GetComponent call throw and stops InitUI before any listener is attached.
        TechnologyLearningBtn = uiRoot.Find("TechnologyLearningBtn").GetComponent<Button>();
        SDAndDCSOperateBtn = uiRoot.Find("SDAndDCSOperateBtn").GetComponent<Button>();
        EquipmentToLearnBtn = uiRoot.Find("EquipmentToLearnBtn").GetComponent<Button>();
        OKNextBtn = uiRoot.Find("OKNextBtn").GetComponent<Button>();
        OKUptBtn = uiRoot.Find("OKUptBtn").GetComponent<Button>();
        HSEBtn = uiRoot.Find("HSEBtn").GetComponent<Button>();
        // The PDF fields and their listeners are set up first, then the listeners for the buttons
        // found above.
        InitPdfUI();
        InitUIEvent();
    }

    private void InitUIEvent()
    {
        // Each mode is passed as an int and cast back to SelectOperMode in
        // OnSelectClickEvent(int).
        TechnologyLearningBtn.onClick.AddListener(() => { OnSelectClickEvent((int)SelectOperMode.TechnologyLearning); });
        SDAndDCSOperateBtn.onClick.AddListener(() => { OnSelectClickEvent((int)SelectOperMode.SDAndDCSOperate); });
        EquipmentToLearnBtn.onClick.AddListener(() => { OnSelectClickEvent((int)SelectOperMode.EquipmentToLearn); });
        // 下一步：溢流演练（起钻、下钻、钻进），与本界面同级，返回登录界面
        OKNextBtn.onClick.AddListener(() => { UIMgr.GetInstance().OpenUI(TypeUI.SelectYiLiuModeUI); UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI); });
        OKUptBtn.onClick.AddListener(OKUptBtnClick);

        //井控设备认知
        uiRoot.Find("EquipmentBg/井控设备").GetComponent<Button>().onClick.AddListener(() => { SelectEquip("闸板防喷器"); });

        //井控事故
        uiRoot.Find("AccidentBg/井喷事故").GetComponent<Button>().onClick.AddListener(() => { SelectAccident("井喷事故"); });
        // This button loads the scene named "钻进", the same name SelectYiLiuModeUI uses for its 钻进
        // case.
        uiRoot.Find("AccidentBg/井漏事故").GetComponent<Button>().onClick.AddListener(() => { SelectAccident("钻进"); });
        //HSE
        HSEBtn.onClick.AddListener(() =>
        {
            // HSE has no case in OnNextOKClick, so nothing opens from that call. Only EnterHSE
            // changes the screen, with the mode already stored on GameInit.
            OnSelectClickEvent((int)SelectOperMode.HSE);
            EnterHSE();
        });
    }

    /// <summary>
    /// Back button: it opens FirstLoginUI before closing this screen.
    /// </summary>
    private void OKUptBtnClick()
    {
        UIMgr.GetInstance().OpenUI(TypeUI.FirstLoginUI);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI);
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
        // The mode is stored first because OnNextOKClick reads it back from GameInit rather than
        // taking a parameter.
        GameInit.GetInstance().operateMode = (SelectOperMode)selectIndex;
        OnNextOKClick();
    }

    public override void Dispose()
    {
    }

    /// <summary>
    /// Shows the sub-panel for the mode stored on GameInit. It runs after every mode click and
    /// after every topic click that has a non-empty msg.
    /// </summary>
    public void OnNextOKClick()
    {
        LoadingArgs largs = new LoadingArgs();
        switch (GameInit.GetInstance()._selectScene)
        {
            case SelectScene.YCJH:
                largs.LoadSceneName = "yanchijiaohua";
                break;
            case SelectScene.JQLH:
                largs.LoadSceneName = "Jiaqingliehua";
                break;
        }
        // Panels are only switched on here; none of these cases hides another panel.
        switch (GameInit.GetInstance().operateMode)
        {
            // NULL means no mode was chosen, so this case only logs a message.
            case SelectOperMode.NULL:
                Debug.Log("请先选择模式再进入");
                break;
            case SelectOperMode.TechnologyLearning: //进入技术学习
                uiRoot.Find("FirstSelectBg").gameObject.SetActive(true);
                break;
            case SelectOperMode.SDAndDCSOperate: //进入钻进和DCS操作
                uiRoot.Find("AccidentBg").gameObject.SetActive(true);
                break;
            case SelectOperMode.EquipmentToLearn://进入设备认知
                uiRoot.Find("EquipmentBg").gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Stores the chosen name on XuznZheLei.monomerName before the load of the fixed scene
    /// "dantichaizhuangexport" begins.
    /// </summary>
    private void SelectEquip(string equipName)
    {
        XuznZheLei.monomerName = equipName;
        LoadingArgs Adrg = new LoadingArgs();
        Adrg.LoadSceneName = "dantichaizhuangexport";
        UIMgr.GetInstance().OpenUI(TypeUI.LoadingUI, Adrg);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI);

    }
    /// <summary>
    /// Loads the scene whose name is passed in, unchanged, and then closes this screen.
    /// </summary>
    private void SelectAccident(string AccidentName)
    {
        LoadingArgs Adrg = new LoadingArgs();
        Adrg.LoadSceneName = AccidentName;
        UIMgr.GetInstance().OpenUI(TypeUI.LoadingUI, Adrg);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI);
    }
    /// <summary>
    /// Reached from the 井控相关概念 topic button. It loads the scene "井场设备认知".
    /// </summary>
    private void EnterStudy()
    {
        LoadingArgs eqrg = new LoadingArgs();
        eqrg.LoadSceneName = "井场设备认知";
        UIMgr.GetInstance().OpenUI(TypeUI.LoadingUI, eqrg);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI);
    }

    /// <summary>
    /// Called from the HSE button after the mode is stored. It loads the scene "HSE".
    /// </summary>
    private void EnterHSE()
    {
        LoadingArgs eqrg = new LoadingArgs();
        eqrg.LoadSceneName = "HSE";
        UIMgr.GetInstance().OpenUI(TypeUI.LoadingUI, eqrg);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI);
    }

    #region PDF观看部分

    /// <summary>
    /// Public, but it reads uiRoot, so it works only once uiRoot is set; InitUI calls it before
    /// InitUIEvent. All topic buttons sit under FirstSelectBg.
    /// </summary>
    public void InitPdfUI()
    {
        井控概念 = uiRoot.Find("FirstSelectBg/井控概念").GetComponent<Button>();
        井控相关概念 = uiRoot.Find("FirstSelectBg/井控相关概念").GetComponent<Button>();
        井控相关基本理论 = uiRoot.Find("FirstSelectBg/井控相关基本理论").GetComponent<Button>();
        井控工作特点 = uiRoot.Find("FirstSelectBg/井控工作特点").GetComponent<Button>();
        对井控工作的正确认识 = uiRoot.Find("FirstSelectBg/对井控工作的正确认识").GetComponent<Button>();
        压力 = uiRoot.Find("FirstSelectBg/压力").GetComponent<Button>();
        静液压力 = uiRoot.Find("FirstSelectBg/静液压力").GetComponent<Button>();
        压力梯度 = uiRoot.Find("FirstSelectBg/压力梯度").GetComponent<Button>();
        地层压力 = uiRoot.Find("FirstSelectBg/地层压力").GetComponent<Button>();
        上覆岩层压力和基岩应力 = uiRoot.Find("FirstSelectBg/上覆岩层压力和基岩应力").GetComponent<Button>();
        地层破裂压力 = uiRoot.Find("FirstSelectBg/地层破裂压力").GetComponent<Button>();
        波动压力及环空流动阻力 = uiRoot.Find("FirstSelectBg/波动压力及环空流动阻力").GetComponent<Button>();
        井底压力 = uiRoot.Find("FirstSelectBg/井底压力").GetComponent<Button>();
        地层与井眼间的压力平衡关系 = uiRoot.Find("FirstSelectBg/地层与井眼间的压力平衡关系").GetComponent<Button>();
        确定钻井液密度 = uiRoot.Find("FirstSelectBg/确定钻井液密度").GetComponent<Button>();
        波动压力对井底压力的影响 = uiRoot.Find("FirstSelectBg/波动压力对井底压力的影响").GetComponent<Button>();
        激动压力的影响因素 = uiRoot.Find("FirstSelectBg/激动压力的影响因素").GetComponent<Button>();
        气侵对井底压力的影响 = uiRoot.Find("FirstSelectBg/气侵对井底压力的影响").GetComponent<Button>();


        textInterpretationBtn = uiRoot.Find("SecondSelectBg/second/textInterpretationBtn").GetComponent<Button>();
        videoInterpretationBtn = uiRoot.Find("SecondSelectBg/second/videoInterpretationBtn").GetComponent<Button>();
        FirstSelectBg = uiRoot.Find("FirstSelectBg");
        SecondSelectBg = uiRoot.Find("SecondSelectBg");
        _text = uiRoot.Find("SecondSelectBg/second/Text");
        _video = uiRoot.Find("SecondSelectBg/second/Video");
        ClosePDFPanelBtn = uiRoot.Find("SecondSelectBg/PDFViewer/_Internal/CloseBtn").GetComponent<Button>();
        InitPdfUIEvent();
    }

    private void InitPdfUIEvent()
    {
        // Every topic button except 井控相关概念 opens the same file, "PDF/操作规程.pdf", through the "PDF"
        // branch of OnSelectClickEvent(string, string).
        井控概念.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        // This button starts a scene load through EnterStudy instead of opening the viewer.
        井控相关概念.onClick.AddListener(() => { EnterStudy(); });
        井控相关基本理论.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        井控工作特点.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        对井控工作的正确认识.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        压力.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        静液压力.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        压力梯度.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        地层压力.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        上覆岩层压力和基岩应力.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        地层破裂压力.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        波动压力及环空流动阻力.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        井底压力.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        地层与井眼间的压力平衡关系.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        确定钻井液密度.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        波动压力对井底压力的影响.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        激动压力的影响因素.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        气侵对井底压力的影响.onClick.AddListener(() => { OnSelectClickEvent("PDF/操作规程.pdf", "PDF"); });
        textInterpretationBtn.onClick.AddListener(OpenText);
        videoInterpretationBtn.onClick.AddListener(OpenVideo);
        ClosePDFPanelBtn.onClick.AddListener(ClosePDFPanelBtnClick);
    }

    /// <summary>
    /// Leaves the viewer: it shows the topic list again and hides SecondSelectBg together with the
    /// viewer inside it.
    /// </summary>
    private void ClosePDFPanelBtnClick()
    {
        FirstSelectBg.gameObject.SetActive(true);
        SecondSelectBg.gameObject.SetActive(false);
    }

    private void OnUpClick()
    {
        UIMgr.GetInstance().OpenUI(TypeUI.SelectModeUI);
        UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI);
    }

    /// <summary>
    /// Shows the video part and hides the text part, and OpenText does the reverse, so after either
    /// click exactly one of the two is visible.
    /// </summary>
    private void OpenVideo()
    {
        _video.gameObject.SetActive(true);
        _text.gameObject.SetActive(false);
    }
    private void OpenText()
    {
        _video.gameObject.SetActive(false);
        _text.gameObject.SetActive(true);

    }

    /// <summary>
    /// Has the same effect as ClosePDFPanelBtnClick.
    /// </summary>
    private void OnReturnClick()
    {
        FirstSelectBg.gameObject.SetActive(true);
        SecondSelectBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles topic clicks. A null or empty msg does nothing; type "PDF" treats msg as a file path
    /// for the viewer, and any other type treats msg as a scene name passed to DoStudy.
    /// </summary>
    void OnSelectClickEvent(string msg = null, string type = "PDF")
    {
        if (!string.IsNullOrEmpty(msg))
        {
            if (type == "PDF")
            {
                // The file name is set on the viewer before SecondSelectBg and the viewer object
                // are switched on.
                SecondSelectBg.Find("PDFViewer").GetComponent<Paroxe.PdfRenderer.PDFViewer>().FileName = msg;
                SecondSelectBg.gameObject.SetActive(true);
                SecondSelectBg.Find("PDFViewer").gameObject.SetActive(true);
                // Hides the text/video panel so only the viewer shows inside SecondSelectBg.
                SecondSelectBg.Find("second").gameObject.SetActive(false);
            }
            else
            {
                DoStudy(msg);
            }
            // Runs for both branches. With mode TechnologyLearning it keeps FirstSelectBg active
            // alongside SecondSelectBg.
            OnNextOKClick();
        }
        else
        {
        }
    }

    void DoStudy(string msg)
    {
        // Callers already reject null and empty msg, so this check only repeats the null part of
        // that guard.
        if (msg != null)
        {
            // Closes this screen (it holds the technology-learning panels) before opening the
            // loading screen for scene msg.
            UIMgr.GetInstance().CloseUI(TypeUI.SelectModeUI);
            LoadingArgs largs = new LoadingArgs();
            largs.LoadSceneName = msg;
            UIMgr.GetInstance().OpenUI(TypeUI.LoadingUI, largs);
        }
    }
    #endregion
}
