/*
 * While the mouse is over a valve-wheel collider, this shows that valve's tooltip through the
 * tishiweihaoUI in the scene and makes the object flash; leaving the collider closes the tooltip
 * and stops the flashing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnMousehover : MonoBehaviour {


   
    Ray ray;
    RaycastHit hit;
    private string fmname;
    void OnMouseEnter()
    {
        string fm_name = this.name;///获取名称
        // Ignored while the pointer is over a UI element.
        if (EventSystem.current.IsPointerOverGameObject())
            return;
        if(fm_name.Equals("famen_lun"))
        {
            // A wheel nested inside another "famen_lun" object takes the valve name from its
            // grandparent, while others take it from their parent; the name is kept for
            // OnMouseExit.
            if(transform.parent.name == "famen_lun")
            {
                fmname = transform.parent.parent.name;
            }
            else
            {
                fmname = transform.parent.name;
            }
           
            Object.FindObjectOfType<tishiweihaoUI>().OpenOPSetting(fmname);
            FlashingController fc = this.transform.GetComponent<FlashingController>();
            if (fc != null)
            {

                fc.StartFlashing();
            }
         
                Debug.Log(fmname);
        }
       
    }

    
    void OnMouseExit()
    {

        if (FindObjectOfType<tishiweihaoUI>() == null)
        {
            Debug.Log("没有找到tishiweihaoUI脚本");
        }
        else
        {
            // Closes the tooltip using the name stored at the last matching enter.
            FindObjectOfType<tishiweihaoUI>().CloseTiShiUI(fmname);
        }
        FlashingController fc = this.transform.GetComponent<FlashingController>();
        if (fc != null)
        {

            fc.StopFlashing();
        }
    }
}
