/*
 * Drives the DCS room login panel. InitUI reads a ';'-separated connection string from a text file
 * in StreamingAssets into ReadSqlInfo. Editing the server IP box rewrites the value of its first
 * field, and Dispose writes the string back to the file. The refresh button connects through
 * Communication when not yet connected and refills the room dropdown, at most once per second.
 * Login requires a live connection and an operator name starting with w or W. It then joins the
 * room at the selected dropdown index and swaps to MainUI.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoginUI : BaseUI
{
    private Dropdown _dropDown;
    private InputField _OperateInput;
    private Button _loginBtn;
    private Button _quitBtn;
    private Button _refresh;
    private int dropDownIndex;
    private InputField ServerIpInput;
    private string ReadSqlInfo;
    /// <summary>
    /// Gate for RefreshDropList; it is false during the one-second lockout.
    /// </summary>
    private bool IsRefresh = true;
    private Text sceneName;

    public override TypeUI selfType
    {
        get { return TypeUI.LoginUI; }
    }

    public override void InitUI()
    {
        _dropDown = uiRoot.Find("IP_Dropdown").GetComponent<Dropdown>();
        _OperateInput = uiRoot.Find("out_OperatorInput").GetComponent<InputField>();
        ServerIpInput = uiRoot.Find("ServerIpInput").GetComponent<InputField>();

        _loginBtn = uiRoot.Find("LoginBtn").GetComponent<Button>();
        _quitBtn = uiRoot.Find("QuitBtn").GetComponent<Button>();
        _refresh = uiRoot.Find("Refresh").GetComponent<Button>();
        sceneName = uiRoot.Find("SceneName").GetComponent<Text>();
        ReadSqlInfo = ReadSqlServerData();
        InitUIEvent();

    }

    private void InitUIEvent()
    {
        _dropDown.onValueChanged.AddListener(DropDownSelect);
        _loginBtn.onClick.AddListener(OnLoginClickEvent);
        _quitBtn.onClick.AddListener(Close);
        _refresh.onClick.AddListener(RefreshDropList);
        ServerIpInput.onEndEdit.AddListener(GetMsgByEndEdit);
        GlobalEvent.AddEvent("SqlConnectSuccess", ConnectSuccessCallBack);
    }

    /// <summary>
    /// 接收最后编辑的 服务器IPF发生改变的事件
    /// </summary>
    /// <param name="msg"></param>
    private void GetMsgByEndEdit(string msg)
    {
        // While connected, the edit is discarded and the box is reset to the text after the first
        // '=' of the first field, e.g. "A=old;B=x" shows "old".
        if (Communication.Instance.ConnectSqlServer)
        {
            ServerIpInput.text = ReadSqlInfo.Split(';')[0].Split('=')[1];
        }
        else
        {
            UpdateSqlData(msg);
        }
    }

    /// <summary>
    /// Returns an empty string when the file is missing, so later splitting sees a single empty
    /// field.
    /// </summary>
    private string ReadSqlServerData()
    {
        string path = PathUtils.GetSpecialPath("数据库.txt", SpecialPathType.StreamingAssets);
        string data = string.Empty;
        FileInfo fi = new FileInfo(path);
        if (fi.Exists)
        {
            using (StreamReader sr = new StreamReader(path))
            {
                data = sr.ReadToEnd();
                sr.Close();
            }
        }
        return data;
    }

    private void UpdateSqlData(string msg)
    {

        string[] fields = ReadSqlInfo.Split(';');
        // Keeps the key up to and including the first '=' and replaces only the value, so
        // "A=old;B=x" with msg "new" becomes "A=new;B=x". A field with no '=' is replaced by msg
        // entirely, since IndexOf gives -1.
        fields[0] = fields[0].Substring(0, fields[0].IndexOf('=') + 1) + msg;
        ReadSqlInfo = string.Join(";", fields);
    }

    /// <summary>
    /// Writes only over an existing file; it never creates one.
    /// </summary>
    private void WriteSqlServerData()
    {
        string path = PathUtils.GetSpecialPath("数据库.txt", SpecialPathType.StreamingAssets);
        FileInfo fi = new FileInfo(path);
        if (fi.Exists)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.Write(ReadSqlInfo);
                sw.Close();
            }
        }
    }

    /// <summary>
    /// 刷新列表事件
    /// </summary>
    private void RefreshDropList()
    {
        if (IsRefresh)
        {
            // Connects with the current string, including any IP typed into the box, only if no
            // connection exists yet.
            if (!Communication.Instance.ConnectSqlServer)
            {
                Communication.Instance.InitConnectDCSSqlByProjectData(ReadSqlInfo);
            }
            UpdateServerList_DropDown();
            //设计重连时间间隔 1s 支持刷新，然后锁定
            QXTimer.Instance.Register(1, (obj) =>
            {
                IsRefresh = true;
                return true;
            });
            // Cleared after registering the timer; the callback sets it back after one second, so
            // clicks in between are ignored.
            IsRefresh = false;
        }

    }
    // 连接数据库成功 回调函数 
    private void ConnectSuccessCallBack(params object[] obj)
    {

    }

    public override void InitData(UIArgs args)
    {
        UpdateServerList_DropDown();
        switch (GameInit.GetInstance()._selectScene)
        {
            case SelectScene.YCJH:
                sceneName.text = "延迟焦化";
                break;
            case SelectScene.JQLH:
                sceneName.text = "加氢裂化";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 选择选项事件
    /// </summary>
    /// <param name="value">选中选项的值，从0开始，传递一个int值，这个值是选中选项的index(以左上角为顺序)</param>
    private void DropDownSelect(int value)
    {
        Debug.Log(value);
        Debug.Log(_dropDown.options[value]);
        dropDownIndex = value;
    }

    /// <summary>
    /// Rebuilds the list from scratch; without a connection or any rooms, it holds just the prompt
    /// entry, so the dropdown is never empty.
    /// </summary>
    private void UpdateServerList_DropDown()
    {
        _dropDown.options.Clear();
        List<string> roomName_List = new List<string>();
        if (Communication.Instance.ConnectSqlServer)
        {
            roomName_List = Communication.Instance.UpdateServerList();
        }
        _dropDown.AddOptions(roomName_List);
        if (_dropDown.options.Count == 0)
        {
            List<string> templist = new List<string>();
            templist.Add("请在DCS创建房间");
            _dropDown.AddOptions(templist);
        }
    }

    private void OnLoginClickEvent()
    {
        if (Communication.Instance.ConnectSqlServer)
        {
            if (string.IsNullOrEmpty(_OperateInput.text))
            {
                HintUIArgs data = new HintUIArgs("外操信息不能为空");
                UIMgr.GetInstance().OpenUI(TypeUI.HintUI, data);
                return;
            }

            // The empty case already returned above, so there is a first character to test.
            if (_OperateInput.text.Substring(0, 1) != "w" && _OperateInput.text.Substring(0, 1) != "W")
            {
                HintUIArgs data = new HintUIArgs("外操首字符必须为w");
                UIMgr.GetInstance().OpenUI(TypeUI.HintUI, data);
                return;
            }
            // Uses the stored dropDownIndex, which DropDownSelect updates only when the user
            // changes the selection.
            bool result = Communication.Instance.Join(_OperateInput.text, dropDownIndex);
            if (result)
            {
                UIMgr.GetInstance().OpenUI(TypeUI.MainUI, null);
                UIMgr.GetInstance().CloseUI(TypeUI.LoginUI, true);
            }
            else
            {
                HintUIArgs part = new HintUIArgs("请先在DCS创建房间");
                UIMgr.GetInstance().OpenUI(TypeUI.HintUI, part);
            }
        }
        else
        {
            HintUIArgs data = new HintUIArgs("数据库连接失败，请检测服务器IP");
            UIMgr.GetInstance().OpenUI(TypeUI.HintUI, data);
            return;
        }

    }



    public override void Dispose()
    {
        ServerIpInput.text = string.Empty;
        _dropDown.options.Clear();
        _OperateInput.text = string.Empty;
        //关闭时 将在输入框手动输入的服务器IP 存入本地文件
        WriteSqlServerData();
        // Pairs with the AddEvent call in InitUIEvent.
        GlobalEvent.RemoveEvent("SqlConnectSuccess");
    }

    public void Close()
    {
        // Opens mode selection, loads the Login scene and then closes this panel, in that order.
        UIMgr.GetInstance().OpenUI(TypeUI.SelectModeUI, null);
        SceneManager.LoadScene("Login");
        UIMgr.GetInstance().CloseUI(TypeUI.LoginUI, true);
    }



}
