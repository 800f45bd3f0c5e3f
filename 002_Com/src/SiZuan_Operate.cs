/*
 * Clicking this object flips a rotating part between two fixed local angles, and isOn records
 * which angle it currently holds.
 */
using UnityEngine;

public class SiZuan_Operate : MonoBehaviour {

    public bool isOn;

    public TriggerType type;

    void Start()
    {
    }
    void Update()
    {
    }
    /// <summary>
    /// OnMouseDown needs a collider on this object, and clicks on types other than Rot do nothing.
    /// </summary>
    private void OnMouseDown()
    {
        if (type == TriggerType.Rot)// 对象的类型是旋转的
        { 
            isOn = !isOn;
            if (isOn)
            {
                this.transform.localRotation = Quaternion.Euler(-90, 90, -90);
            }
            else
            {
                this.transform.localRotation = Quaternion.Euler(-15, 90, -90);
            }
        }

    }
}
