/*
 * Shows a tooltip panel, ThisGame, with its text in _Text. OpenOPSetting fills it with a valve
 * name and that valve's opening value from FindController and moves the panel to the mouse
 * pointer. The other open and close methods only set plain text and visibility. Start clears the
 * text and hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class tishiweihaoUI : MonoBehaviour
{
    public GameObject ThisGame;
    public Text _Text;
    void Start()
    {
        _Text.text = null;
        ThisGame.SetActive(false);
    }
    void Update()
    {
    }
    public void OpenOPSetting(string name)
    {
        ThisGame.SetActive(true);
        name = name.ToUpper();
        string value = "0";
        value = Common.MonoSingleton<FindController>.Instance.GetShouFaKaiDu(name.ToUpper()).ToString();
        // Keeps only the part before the first '.', so "37.5" shows as "37".
        value = value.Split('.')[0];
        name = "<b><color=#FFE548FF>阀门名称：</color></b>" + "<color=#FFFFFFFF>" + name + "</color>\n" + "<b><color=#FFE548FF>阀门开度：</color></b>" + "<color=#FFFFFFFF>" + value + "</color>";
        this._Text.text = name;
        Vector2 pos = new Vector2();
        // Converts the mouse position into local coordinates of this object's RectTransform, using
        // the camera "UICamera" under "Canvas". The panel is moved, 65 units below the pointer,
        // only when the conversion succeeds.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.GetComponent<RectTransform>(), Input.mousePosition, GameObject.Find("Canvas").transform.Find("UICamera").GetComponent<Camera>(), out pos))  //Canvas
        {
            Debug.Log("Setting anchored positiont to: " + pos);
            ThisGame.GetComponent<RectTransform>().localPosition = new Vector3(pos.x, pos.y - 65, 0);
        }
    }
    public void CloseTiShiUI(string name)
    {
        // The argument is ignored; only visibility changes.
        name = null;
        ThisGame.SetActive(false);
    }
    public void OpenShiPinTiShiUI(string name)
    {
        // The name is shown in upper case, without the markup that OpenOPSetting adds.
        name = name.ToUpper();
        _Text.text = name;
        ThisGame.SetActive(true);
    }
    public void CloseShiPinTiShiUI(string name)
    {
        _Text.text = null;
        ThisGame.SetActive(false);
    }
}
