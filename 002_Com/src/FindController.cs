/*
 * Holds the registry of valves by upper-case name, filled by FanmenZT and QuickSearchBase in their
 * Awake, and works on it for the UI. It highlights one valve at a time by starting its flashing
 * and stopping the previous one, reads and sets openings through Communication, and turns the
 * model with FanmenZT after a set succeeds. On Start it shows or hides the listed plates by the
 * operating mode from GameInit. It also reports the DCS login and start state as text.
 */
using UnityEngine;
using Common;
using JALSAVO.WinFormNews;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


/// <summary>
/// 查找控制器
/// </summary>
public class FindController : MonoSingleton<FindController> {

    /// <summary>
    /// Static, so the valve still flashing is tracked across instances and the next search stops
    /// it.
    /// </summary>
    private static FlashingController _currentOutline = null;
    public GameObject[] NeedHidePlate;
    
    

	/// <summary>
	/// 阀门名称
	/// </summary>
	public Dictionary<string, FlashingController> FlashingControllerDic = new Dictionary<string, FlashingController>();



    void Start()
    {
        for (int i = 0; i < NeedHidePlate.Length; i++)
        {
            // Only these two modes change the plates; in any other mode they keep their scene
            // state.
            if (GameInit.GetInstance().operateMode == SelectOperMode.SDAndDCSOperate)
            {
                NeedHidePlate[i].SetActive(false);
            }
            else if (GameInit.GetInstance().operateMode == SelectOperMode.EquipmentToLearn)//设备学习模式
            {
                NeedHidePlate[i].SetActive(true);
            }
        }
    }

	/// <summary>
	/// 设置阀门开始爆闪
	/// </summary>
	/// <param name="ObjectName"></param>
	/// <returns></returns>
	public bool SetFlashingController(string ObjectName)
	{

		// The lookup is case-sensitive here; callers that want a match pass the upper-case name
		// used as key.
		if (!FlashingControllerDic.ContainsKey(ObjectName))
		{
			return false;
		}
        Debug.Log("搜索成功 ：" + ObjectName);
        // Only one valve flashes at a time.
        if (_currentOutline != null) _currentOutline.StopFlashing();//停止爆闪
        _currentOutline = FlashingControllerDic[ObjectName];
        _currentOutline.StartFlashing();//开始爆闪

        return true;
	}

    /// <summary>
    /// 获取手阀卡度
    /// </summary>
    /// <param name="deviceName"></param>
    /// <returns></returns>
    public string GetShouFaKaiDu(string deviceName)
    {
        // Null or empty names give an empty string without calling Communication.
        if (deviceName != null && deviceName != string.Empty)
        {
           return Communication.Instance.GetShouFaKaiDu(deviceName);
        }
        return string.Empty;
    }

	/// <summary>
	/// 设置阀门旋转
	/// </summary>
	/// <param name="famenname"></param>
	/// <returns></returns>
	public bool SetFaMenRotate(string famenname, string op)
	{
        // float.Parse throws if op is not a number.
        float fop = float.Parse(op);
        // The old opening is read before the new one is sent; an unknown valve has an empty
        // reading, so nothing is sent and false is returned.
        float oldop;
        if (!float.TryParse(GetShouFaKaiDu(famenname.ToUpper()), out oldop)) return false;
        if (Communication.Instance.SetShouFaKaiDu(famenname, op))
        {
            // Dictionary keys are upper case, so the lookup upper-cases famenname.
            if (FlashingControllerDic.ContainsKey(famenname.ToUpper()))
            {
                FlashingControllerDic[famenname.ToUpper()].GetComponentInChildren<FanmenZT>().SetRotating(fop, oldop);
            }
            
            return true;
        }
        
		return false;
	}


    /// <summary>
    /// 查找阀门添加爆闪效果
    /// </summary>
    /// <param name="famenname"></param>
    public void StartFlashing(string famenname)
    {
        famenname = famenname.ToUpper();
        if (FlashingControllerDic.ContainsKey(famenname))
        {
            // Flashes for the value 5 with the valve's parent object as target.
            FlashingControllerDic[famenname].GetComponent<FlashingController>().StartFlashing(
                5,
                FlashingControllerDic[famenname].transform.parent.gameObject);
        }
    }

    /// <summary>
    /// 获取DCS是否开始
    /// </summary>
    /// <returns></returns>
    public string GetDCSStart()
    {
        // Returns a status string: not logged in, already started, or a request to press start on
        // the DCS.
        bool isLoged = Communication.isLogin;
        if(!isLoged) {
            return "没有登录";
        }
        isLoged = WcfClass.CheckStartBtnClicked();
        if (isLoged)
        {
            return "已经开始";
        }
        else
        {
            return "请在DCS点击开始";
        }
    }

	/// <summary>
	/// The name is upper-cased, then the matching valve, if any, becomes the one that flashes.
	/// </summary>
	public void SearchFaMen(string famenName)
	{
		famenName = famenName.ToUpper();
		if (FlashingControllerDic.ContainsKey(famenName))
		{
			Debug.Log ("搜索:" + famenName);

			Vector3 _p;
			if(FlashingControllerDic[famenName].transform.Find("pos")==null)
            {
                _p = FlashingControllerDic[famenName].transform.parent.Find("pos").position;

            }
            else
            {
                _p = FlashingControllerDic[famenName].transform.Find("pos").position;


            }
		}
		
		// Runs even for an unknown valve, in which case nothing changes and false is ignored.
		SetFlashingController(famenName);
	}



}
