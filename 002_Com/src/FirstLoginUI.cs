/*
 * Drives the first login panel. InitUI looks up the child controls by name and wires the buttons,
 * and InitData sets the title and shows the badge for the selected scene. The login button moves
 * on to mode selection once both fields are filled, and Dispose clears the typed text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstLoginUI : BaseUI
{
    private InputField AccInput;
    private InputField PwdInput;
    private Button _loginBtn;
    private Button _quitBtn;
    private int dropDownIndex;
    private Text sceneName;

    public override TypeUI selfType
    {
        get { return TypeUI.FirstLoginUI; }
    }

    public override void InitUI()
    {
        AccInput = uiRoot.Find("AccInput").GetComponent<InputField>();
        PwdInput = uiRoot.Find("PwdInput").GetComponent<InputField>();
        _loginBtn = uiRoot.Find("LoginBtn").GetComponent<Button>();
        _quitBtn = uiRoot.Find("QuitBtn").GetComponent<Button>();
        sceneName = uiRoot.Find("SceneName").GetComponent<Text>();
        InitUIEvent();

    }

    private void InitUIEvent()
    {
        _loginBtn.onClick.AddListener(OnLoginClickEvent);
        // The quit button exits the whole application through Close, not just this panel.
        _quitBtn.onClick.AddListener(Close);


    }

    public override void InitData(UIArgs args)
    {
        // Each known scene shows exactly one of the two child objects; any other value leaves the
        // title and children as they were.
        switch (GameInit.GetInstance()._selectScene)
        {
            case SelectScene.YCJH:
                sceneName.text = "油气钻井安全虚拟仿真实验";
                sceneName.transform.Find("yanchijiaohua").gameObject.SetActive(true);
                sceneName.transform.Find("Jiaqingliehua").gameObject.SetActive(false);
                break;
            case SelectScene.JQLH:
                sceneName.text = "油气钻井安全虚拟仿真实验";
                sceneName.transform.Find("yanchijiaohua").gameObject.SetActive(false);
                sceneName.transform.Find("Jiaqingliehua").gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }





    private void OnLoginClickEvent()
    {
        // Only emptiness is checked here; on failure a HintUI shows the message and this panel
        // stays open.
        if (string.IsNullOrEmpty(AccInput.text) || string.IsNullOrEmpty(PwdInput.text))
        {
            HintUIArgs data = new HintUIArgs("账号或密码不能为空");
            UIMgr.GetInstance().OpenUI(TypeUI.HintUI, data);
            return;
        }

        UIMgr.GetInstance().OpenUI(TypeUI.SelectModeUI, null);
        UIMgr.GetInstance().CloseUI(TypeUI.FirstLoginUI, true);
    }



    public override void Dispose()
    {
        AccInput.text = string.Empty;
        PwdInput.text = string.Empty;
    }

    public void Close()
    {
        Application.Quit();
    }
}
