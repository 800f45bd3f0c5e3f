/*
 * Starts the app in a fixed order: Awake stores the singleton, keeps this object across scene
 * loads, opens the SQLite database, initialises UIMgr and opens the first login UI. After that it
 * calls the static _update delegate every frame. On destruction it disposes Communication, removes
 * all global events and clears _update.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Common.Controller;
using BDFramework.Sql;
using System.IO;
using SQLite4Unity3d;
using BDFramework.Helper;

public class GameInit : MonoBehaviour
{
    private static GameInit _instance;

    [TextArea(5, 10)]
    string jsonStr;
    [TextArea(5, 10)]
    string jsonStep;

    public int gongkuangint;
    public SelectOperMode operateMode;
    public SelectYiLiuMode yiliuMode;
    public SelectScene _selectScene;
    public Canvas _popCanvas;
    public GameObject prefab;

    public WorkingMode mode;
    public bool iSendMsgToOTS;
  
    public SQLiteService sql;



    public static Action _update;

    public static GameInit GetInstance()
    {
        return _instance;
    }
    private void Awake()
    {
        _instance = this;
        Init();
    }
 

    private void Init()
    {
        DontDestroyOnLoad(this);
        InitSqliteData();
        
      
        UIMgr.GetInstance().Init();
        StartGame();
    }

    public string outPath = string.Empty;
    private void InitSqliteData()
    {
      
        // The database path is the streamingAssets folder, then the platform folder from BDUtils,
        // then SqliteLoder.DbName.
        outPath = Application.streamingAssetsPath + "/" + BDUtils.GetPlatformPath(Application.platform);
      

        string filepath = Path.Combine(outPath, SqliteLoder.DbName);
        sql = new BDFramework.Sql.SQLiteService(SqliteLoder.CreateConnetion(filepath));
    }

    /// <summary>
    /// 是否联网
    /// </summary>
    public static bool NetAvailable
    {
        get
        {
            // True for any reachable network, Wi-Fi or carrier data, without testing an actual
            // connection.
            return Application.internetReachability != NetworkReachability.NotReachable;

        }
    }

    public int num = 1;
    private void StartGame()
    {
        UIMgr.GetInstance().OpenUI(TypeUI.FirstLoginUI,null);
     
    }

 
    private void Update()
    {
        // _update is null until something subscribes and is set back to null in DisPose, so it
        // must be checked before the call.
        if (_update != null)
        {
            _update();
        }
    }
    void OnDestroy()
    {
        Communication.Instance.DisPose();
        GlobalEvent.RemoveAllEvent();
        DisPose();
    }
    private void DisPose()
    {
        _update = null;
    }

}
