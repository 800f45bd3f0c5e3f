/*
 * Dialog for reading and setting a valve opening, kept as one scene instance found through
 * GetInstance. OpenOPSetting shows the panel for a named valve. When logged in and the DCS reports
 * it has started, it fills the old value and the input from FindController. The slider and input
 * field mirror each other, which also leaves the chosen whole number in SliInput. The confirm
 * button checks SliInput against 0 to 100, sends it through SetFaMenRotate and sets
 * RayManager.setFMKT from the result. Cancel and a valid confirm both hide and clear the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValveOpeningUIControl : MonoBehaviour {
    protected GameObject child0;
    public Text _famenName;
    public Text _oldOP;
    public InputField _NewOP;
    private string tempFamenName;
    public Text _ErrorText;
    public Slider PH_Slider;
    public Slider slider;
    public InputField input;
    private string SliInput;
    private Button OPYesBut;
    private Button OPNoBut;
    private static ValveOpeningUIControl _Instance = null;
    private ValveOpeningUIControl() { }
    public static ValveOpeningUIControl GetInstance() {
        if (_Instance == null) {
            // With default arguments FindObjectOfType finds only active instances, so the lookup
            // fails while this object is inactive.
            _Instance = FindObjectOfType<ValveOpeningUIControl>();
        }
        if (_Instance == null) {
            Debug.Log("请添加ValveOpeningUIControl脚本");
            return null;
        }
        return _Instance;
    }
    protected void Awake() {

        // The first child is the panel that is shown and hidden. Both buttons must sit directly
        // under it with these exact names, or GetComponent is called on null.
        child0 = transform.GetChild(0).gameObject;
        OPNoBut = child0.transform.Find("OPNoBut").GetComponent<Button>();
        OPYesBut = child0.transform.Find("OPYesBut").GetComponent<Button>();
        OPYesBut.onClick.AddListener(OnYesBtnClick);
        OPNoBut.onClick.AddListener(OnNoBtnClick);
        // Listeners are added after one second. OpenOPSetting removes and re-adds them itself, so
        // opening sooner still links the slider and the input.
        Invoke("OpenSlider", 1f);
    }

    private void OnNoBtnClick() {
        HideUI();
        RayManager.setFMKT = false;
    }

    private void OnYesBtnClick() {
        string oldvalue = _oldOP.text;
        // This is the same text OpenOPSetting writes when the DCS has not started, so confirming
        // is refused in that state.
        if (oldvalue != "点击开始") {
            float newvalue = 0;
            // SliInput holds a number only after the slider or input has changed. The range hint
            // set in OpenOPSetting fails to parse and falls to the else branch.
            if (float.TryParse(SliInput, out newvalue)) {
                float maxRange = 100f;
                if (newvalue > maxRange || newvalue < 0 || _NewOP == null) {
                    _ErrorText.text = ("请输入正确阀开度:0-" + maxRange);
                }
                if (newvalue > maxRange || newvalue < 0 || _NewOP == null) {
                    _ErrorText.text = ("请输入正确阀开度:0-100");
                }
                else {
                    // When not logged in nothing is sent, yet the panel still hides.
                    if (Communication.isLogin) {
                        bool isset = Common.MonoSingleton<FindController>.Instance.SetFaMenRotate(tempFamenName.ToUpper(), SliInput);
                        if (isset) {
                            RayManager.setFMKT = true;
                        }
                    }
                    HideUI();
                }
            }
            else {
                RayManager.setFMKT = false;
            }
        }
        else {
            RayManager.setFMKT = false;
            _ErrorText.text = "未登录或者未开始不可设置阀开度";
        }
    }

    protected void HideUI() {
        child0.SetActive(false);
        tempFamenName = null;
        _famenName.text = null;
        _oldOP.text = null;
        SliInput = null;
        _ErrorText.text = null;
    }



    private void OnDestroy() {
    }


    public void OpenOPSetting(string name) {
        child0.SetActive(true);
        slider.value = 0;
        // Removing before adding stops repeated opens from piling up extra listeners.
        slider.onValueChanged.RemoveListener(SliderChange);
        slider.onValueChanged.AddListener(SliderChange);
        input.onValueChanged.RemoveListener(InputChange);
        input.onValueChanged.AddListener(InputChange);
        // The name is uppercased once for display and for every FindController call.
        tempFamenName = name.ToUpper();
        _famenName.text = tempFamenName;
        SliInput = "范围:0-100";
        Debug.Log(_famenName.text);
        string value = "0";
        if (Communication.isLogin) {
            if (Common.MonoSingleton<FindController>.Instance.GetDCSStart() == "已经开始") {
                value = Common.MonoSingleton<FindController>.Instance.GetShouFaKaiDu(tempFamenName.ToUpper());
                // 刷新DCS数据 -- 阀门开度
                float newvalue = 0;
                if (float.TryParse(value, out newvalue)) {
                }
                // If parsing fails, newvalue stays 0 and the display shows 0.00. Example: "37.456"
                // shows 37.46 as the old value and 37 in the input. Setting input.text fires
                // InputChange, which moves the slider and, through SliderChange, stores 37 in
                // SliInput.
                value = newvalue.ToString("0.00");
                _oldOP.text = (float.Parse(value)).ToString("0.00");
                input.text = float.Parse(value).ToString("f0");
            }
            else {
                _oldOP.text = "点击开始";
                _ErrorText.text = "请在DCS上点击开始按钮";
            }
            //从DCS读取阀门开度
        }
        else {
            _oldOP.text = "未登录DCS";
            // 启动没有读取OP值
        }
    }


    /// <summary>
    /// 滑条与输入框联动（Awake后1秒调用）
    /// </summary>
    private void OpenSlider() {
        slider.onValueChanged.AddListener(SliderChange);
        input.onValueChanged.AddListener(InputChange);
    }

    private void SliderChange(float value) {
        // Rounds to a whole number. Writing input.text fires InputChange, which sets the slider to
        // that integer.
        input.text = slider.value.ToString("f0");
        SliInput = input.text;
    }

    private void InputChange(string va) {
        int parsed;
        // Only whole numbers from 0 to slider.maxValue pass. Text such as 12.5, or an empty field,
        // shows the range error and leaves the slider unchanged.
        if (int.TryParse(va, out parsed) && (parsed >= 0) && (parsed <= slider.maxValue)) {
            slider.value = parsed;
        }
        else {
            _ErrorText.text = ("请输入正确阀开度:0-100");
        }
    }

}
