/*
 * Runs the main in-scene HUD. InitUI finds each widget under uiRoot by path, wires the button and
 * input listeners and hooks Update into GameInit._update. InitData then loads the scene's
 * facilities and the working-condition text that picks the guide entries. Two ScrollView lists are
 * filled row by row through index callbacks: one reads workingConditions for guidance, the other
 * reads facilitiesName for search results. Search rows raise the global "SearchOkName" event,
 * which ContentBtnClick handles to fill the query input before searchOkBtnClick passes that text
 * to FindController. Dispose removes the update hook, the row callbacks and the event
 * subscription.
 */
using Common;
using Game.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainUI : BaseUI
{
    private Button resetBtn;
    private Button SportStateBtn;
    private InputField msgInput;
    private Button sendMsgBtn;


    private Button HelpBtn;
    private Transform HelpPanel;

    private Button SettingBtn;

    private Button plateShowBtn;

    private Button smallMapBtn;


    private Button searchBtn;
    private Transform QueryPanel;
    private InputField ValueInput;
    private Button searchOkBtn;

    private Button QuitBtn;
    private Transform QuitPanel;
    private Button OkQuitBtn;
    private Button CancelQuitBtn;
    private Transform MapMask;
    private Transform SearchcontentScrollView;
    private Transform SearchContent;
    private GameObject talkingGameObj;
    private GameObject Paizi;

    private Transform connectImg;
    private Transform unConnectImg;
    private Text workingCondition;
    private Button RetMain;

    private Transform guideContent;
    private Transform guideScrollView;

    private Text titleImgName;
    public MainUI()
    {

    }

    public override TypeUI selfType
    {
        get
        {
            return TypeUI.MainUI;
        }
    }


    /// <summary>
    /// All facilities of the active scene, loaded once in InitData; each search filters from this
    /// list.
    /// </summary>
    private List<Facility> facilities = new List<Facility>();

    /// <summary>
    /// Current search matches, rebuilt on each input change and read by row index in
    /// SearchInfoParamCallBack.
    /// </summary>
    List<Facility> facilitiesName = new List<Facility>();
    /// <summary>
    /// Guide entries for the current working condition and scene; stays empty until
    /// InitGuideListInfo finds non-empty condition text.
    /// </summary>
    List<Workingcondition> workingConditions = new List<Workingcondition>();
    /// <summary>
    /// Uses fields resolved in InitUI (workingCondition, guideScrollView, Paizi, titleImgName), so
    /// InitUI must have run first.
    /// </summary>
    public override void InitData(UIArgs args)
    {
        MainUIArgs mainUIArgs = args as MainUIArgs;
        // Keeps only rows whose SceneName equals the active scene's name.
        facilities = GameInit.GetInstance().sql.GetTableRuntime().Where($"SceneName==\"{UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}\"").ToSearch<Facility>("*");
        if (GameInit.GetInstance().operateMode == SelectOperMode.SDAndDCSOperate)
        {
            // Without a database connection the condition text is left unchanged, so the guide
            // list may stay empty.
            if (Communication.Instance.ConnectSqlServer)
            {
                Communication.Instance.InitDCSStartGame();
                workingCondition.text = JALSAVO.WinFormNews.WcfClass.ReadServerWorkMode();
            }


        }
        else
        {
            workingCondition.text = mainUIArgs.workingConditionMsg;
        }
        // Must come after workingCondition.text is set, because that text selects which guide
        // entries load.
        InitGuideListInfo();
        // PlateShowClick toggles, so in practice mode this first call flips the labels' current
        // state; in any other mode it hides them.
        PlateShowClick();

        GlobalEvent.AddEvent("SearchOkName", ContentBtnClick);
        // Scenes other than the two listed keep the existing title text.
        switch (GameInit.GetInstance()._selectScene)
        {
            case SelectScene.YCJH:
                titleImgName.text = "延迟焦化虚拟仿真工厂";
                break;
            case SelectScene.JQLH:
                titleImgName.text = "加氢裂化虚拟仿真工厂";
                break;
            default:
                break;
        }
    }

    void InitEvent()
    {
        resetBtn.onClick.AddListener(ResetPositionClick);
        SportStateBtn.onClick.AddListener(SportStateChangeClick);
        sendMsgBtn.onClick.AddListener(SendMsgClick);
        QuitBtn.onClick.AddListener(QuitApp);
        OkQuitBtn.onClick.AddListener(OkQuitClick);
        CancelQuitBtn.onClick.AddListener(CancelQuitClick);
        HelpBtn.onClick.AddListener(OpenHelpPanel);
        SettingBtn.onClick.AddListener(OpenSettingPanel);
        plateShowBtn.onClick.AddListener(PlateShowClick);
        smallMapBtn.onClick.AddListener(OpenSmallMapClick);
        searchBtn.onClick.AddListener(searchBtnClick);
        searchOkBtn.onClick.AddListener(searchOkBtnClick);
        ValueInput.onValueChanged.AddListener(searchInputCallBack);
        RetMain.onClick.AddListener(ReturnMainScene);
    }

    /// <summary>
    /// 展示巡回指导详细信息
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="index"></param>
    void GuideInfoScrollViewParamCallBack(Transform trans, int index)
    {

        // ItemContent is split on '@' and the first part is shown with a 1-based number, so index
        // 0 with "Check pump@P1" shows "1.Check pump".
        trans.GetComponent<Text>().text = (index + 1) + "." + workingConditions[index].ItemContent.Split('@')[0];
        // When a second part exists it becomes the row's name and child 0 is shown; rows without
        // '@' hide child 0.
        if (workingConditions[index].ItemContent.Split('@').Length > 1)
        {
            trans.name = workingConditions[index].ItemContent.Split('@')[1];
            trans.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            trans.GetChild(0).gameObject.SetActive(false);

        }

    }
    /// <summary>
    /// The row is named after the facility so that SearchItemClick can dispatch that name when the
    /// row is clicked.
    /// </summary>
    void SearchInfoParamCallBack(Transform trans, int index)
    {
        BDebug.Log(index, "green");
        BDebug.Log(facilitiesName[index].Name, "green");
        trans.GetChild(0).GetComponent<Text>().text = facilitiesName[index].Name;
        trans.name = facilitiesName[index].Name;
    }



    /// <summary>
    /// 初始化巡回指导列表信息
    /// </summary>
    void InitGuideListInfo()
    {
        // With empty condition text the previous list, initially empty, is kept.
        if (!string.IsNullOrEmpty(workingCondition.text))
        {
            workingConditions = GameInit.GetInstance().sql.GetTableRuntime().Where($"WorkingCondtionType==\"{workingCondition.text}\"").ToSearch<Workingcondition>("*");
            // Keeps only entries whose Technology equals the active scene name.
            workingConditions = workingConditions.FindAll(x => x.Technology == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
        

        guideScrollView.GetComponent<ScrollView>().numItems = (uint)workingConditions.Count;
        guideScrollView.GetComponent<ScrollView>().action += GuideInfoScrollViewParamCallBack;
    }

    void searchBtnClick()
    {
        // Search works only in practice mode; in any other mode the query panel is forced closed.
        if (GameInit.GetInstance().mode == WorkingMode.Practise)
        {
            QueryPanel.gameObject.SetActive(!QueryPanel.gameObject.activeSelf);
            // Clearing the input raises onValueChanged, which hides the result list through
            // searchInputCallBack.
            ValueInput.text = string.Empty;
            SearchcontentScrollView.GetComponent<ScrollView>().numItems = (uint)facilitiesName.Count;
            SearchcontentScrollView.GetComponent<ScrollView>().action += SearchInfoParamCallBack;
        }
        else
        {
            QueryPanel.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Handles "SearchOkName" from SearchItemClick; value[0] is the clicked row's name, which
    /// SearchInfoParamCallBack set to the facility name.
    /// </summary>
    void ContentBtnClick(params object[] value)
    {
        string name = (string)value[0];
        ValueInput.text = name;
        // Setting the text raises onValueChanged, which shows the result list again, so hiding it
        // must come afterwards.
        SearchcontentScrollView.gameObject.SetActive(false);
    }

    void searchInputCallBack(string message)
    {
        BDebug.Log(message, "red");
        // Empty input hides the list and leaves the previous matches in facilitiesName.
        if (string.IsNullOrEmpty(message))
        {
            SearchcontentScrollView.gameObject.SetActive(false);
            return;
        }
        SearchcontentScrollView.gameObject.SetActive(true);

        // Case-insensitive substring match: input "ab" matches a facility named "XAB-1".
        facilitiesName = facilities.FindAll(x => x.Name.ToUpper().Contains(message.ToUpper()));
        BDebug.Log(facilitiesName.Count, "yellow");
        SearchcontentScrollView.GetComponent<ScrollView>().numItems = (uint)facilitiesName.Count;
        SearchcontentScrollView.GetComponent<ScrollView>().ResetList();
    }

    void searchOkBtnClick()
    {

        QueryPanel.gameObject.SetActive(false);
        // Searches with whatever the input holds, whether typed or filled in from a clicked row.
        FindController.Instance.SearchFaMen(ValueInput.text);
    }

    void OpenSearchPanel()
    {
        QueryPanel.gameObject.SetActive(!QueryPanel.gameObject.activeSelf);
    }



    void OpenSmallMapClick()
    {
        MapMask.gameObject.SetActive(!MapMask.gameObject.activeSelf);
    }

    void OkQuitClick()
    {
        Application.Quit();
    }

    private void ReturnMainScene()
    {
        // Loads the Login scene, opens the mode selection UI and closes this UI.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
        UIMgr.GetInstance().OpenUI(TypeUI.SelectModeUI, null);
        UIMgr.GetInstance().CloseUI(TypeUI.MainUI, true);
    }

    void CancelQuitClick()
    {
        QuitPanel.gameObject.SetActive(false);
    }
    void QuitApp()
    {
        QuitPanel.gameObject.SetActive(true);

    }

    void PlateShowClick()
    {
        if (GameInit.GetInstance().mode == WorkingMode.Practise)
        {
            Paizi.SetActive(!Paizi.activeSelf);
        }
        else
        {
            Paizi.SetActive(false);
        }

    }
    void OpenSettingPanel()
    {

    }

    /// <summary>
    /// 打开帮助面板
    /// </summary>
    void OpenHelpPanel()
    {
        HelpPanel.gameObject.SetActive(!HelpPanel.gameObject.activeSelf);
    }

    void SendMsgClick()
    {
        talkingGameObj.SetActive(!talkingGameObj.activeInHierarchy);
    }
    void SportStateChangeClick()
    {
    }

    void ResetPositionClick()
    {
        // Moves the object tagged "Player" to the fixed world position (21, 0, -11).
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(21, 0, -11);
    }

    /// <summary>
    /// 通讯逻辑判断条件
    /// </summary>
    void Update()
    {
        // Polls only on every 60th frame (60, 120, ...); this method runs through the
        // GameInit._update subscription made in InitUI, and it does nothing outside the DCS
        // operating mode.
        if (Time.frameCount % 60 == 0)
        {
            if (GameInit.GetInstance().operateMode == SelectOperMode.SDAndDCSOperate)
            {
                // The connected icon shows only when the DCS start status equals this fixed
                // string; any other value shows the disconnected icon.
                if (FindController.Instance.GetDCSStart() == "已经开始")
                {
                    connectImg.gameObject.SetActive(true);
                    unConnectImg.gameObject.SetActive(false);

                }
                else
                {
                    connectImg.gameObject.SetActive(false);
                    unConnectImg.gameObject.SetActive(true);

                }

                // The server flag picks the mode: true sets practice and restores all guide rows,
                // false sets exam and empties the guide list by setting its row count to 0.
                if (JALSAVO.WinFormNews.WcfClass.ReadSetTrend())
                {
                    GameInit.GetInstance().mode = WorkingMode.Practise;
                    guideScrollView.GetComponent<ScrollView>().numItems = (uint)workingConditions.Count;
                }
                else
                {
                    GameInit.GetInstance().mode = WorkingMode.Examine;
                    guideScrollView.GetComponent<ScrollView>().numItems = 0;
                }

            }

        }
    }

    public override void Dispose()
    {
        // Each registration made in InitUI and InitData is undone here, so a closed UI gets no
        // more update ticks, row callbacks or search events.
        GameInit._update -= Update;
        guideScrollView.GetComponent<ScrollView>().action = null;
        SearchcontentScrollView.GetComponent<ScrollView>().action = null;
        GlobalEvent.RemoveEvent("SearchOkName", ContentBtnClick);
    }

    public override void InitUI()
    {

        resetBtn = uiRoot.Find("ResetBtnBg/ResetBtn").GetComponent<Button>();
        SportStateBtn = uiRoot.Find("SportStateBtnBg/SportStateBtn").GetComponent<Button>();
        msgInput = uiRoot.Find("msgInputBg/msgInput").GetComponent<InputField>();
        sendMsgBtn = uiRoot.Find("sendMsgBtnBg/sendMsgBtn").GetComponent<Button>();
        QuitBtn = uiRoot.Find("CloseBtnBg/CloseBtn").GetComponent<Button>();
        HelpBtn = uiRoot.Find("HelpBtnBg/HelpBtn").GetComponent<Button>();
        HelpPanel = uiRoot.Find("helpPanel");
        SettingBtn = uiRoot.Find("SettingBtnBg/SettingBtn").GetComponent<Button>();
        plateShowBtn = uiRoot.Find("WeiHaoPaiShowBtnBg/WeiHaoPaiShowBtn").GetComponent<Button>();
        smallMapBtn = uiRoot.Find("smallMapBtnBg/smallMapBtn").GetComponent<Button>();
        searchBtn = uiRoot.Find("searchBtnBg/searchBtn").GetComponent<Button>();
        QueryPanel = uiRoot.Find("QueryBG");
        searchOkBtn = uiRoot.Find("QueryBG/searchOkBtn").GetComponent<Button>();
        ValueInput = uiRoot.Find("QueryBG/ValueInput").GetComponent<InputField>();
        SearchcontentScrollView = uiRoot.Find("QueryBG/Scroll View");
        SearchContent = uiRoot.Find("QueryBG/Scroll View/Viewport/Content");
        // Paizi is looked up by name in the whole scene, not under uiRoot.
        Paizi = GameObject.Find("Paizi");
        MapMask = uiRoot.Find("MapMask");
        connectImg = uiRoot.Find("stateConnect");
        unConnectImg = uiRoot.Find("stateNoConnect");
        workingCondition = uiRoot.Find("WorkingCondition").GetComponent<Text>();
        talkingGameObj = uiRoot.Find("talking").gameObject;
        titleImgName = uiRoot.Find("titleImg/Text").GetComponent<Text>();
        guideContent = uiRoot.Find("GuideInfoPanel/Scroll View/Viewport/Content");
        guideScrollView = uiRoot.Find("GuideInfoPanel/Scroll View");

        QuitPanel = uiRoot.Find("QuitUI");
        OkQuitBtn = uiRoot.Find("QuitUI/bg/OkQuit").GetComponent<Button>();
        CancelQuitBtn = uiRoot.Find("QuitUI/bg/CancelQuit").GetComponent<Button>();
        RetMain = uiRoot.Find("QuitUI/bg/RetMain").GetComponent<Button>();
        // Listeners and the update hook are attached only after all lookups, because the handlers
        // use these fields.
        InitEvent();
        GameInit._update += Update;
    }
}
