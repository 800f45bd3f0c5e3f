/*
 * Same toggle as helpButton's Opean, but isOn starts false, so the first call hides obj.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class helpButton1 : MonoBehaviour {

    bool isOn = false;

    public GameObject obj;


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
}
