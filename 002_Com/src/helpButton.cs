/*
 * Opean shows or hides obj on alternate calls, and the first call shows it because isOn starts
 * true. Other buttons show or hide the TCUI panel or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class helpButton : MonoBehaviour {

    bool isOn = true;

    public GameObject obj;

    public GameObject imaclose;

    public GameObject TCUI;

    

    public void Opean()
    {
        if (isOn)
        {
            obj.SetActive(true);
            isOn = false;
         }
        else
        {
            obj.SetActive(false);
            isOn = true;
        }

    }

    public void uiTC()
    {
        TCUI.SetActive(true);


    }

    public void uiTcNo()
    {
        TCUI.SetActive(false);
        
    }

    public void CloseScene()
    {
        Application.Quit();
    }
}
