/*
 * Handles clicks on items and picks the action by this object's name: the gloves and the tester
 * position set static flags and hide the item, while the extinguisher and the pipe wrench react
 * only at set values of ShiYanBuZhou.buzhou.
 */
using UnityEngine;

public class daishoutao : MonoBehaviour {
    public static bool shoutao1 = false;
    public static bool shoutao2 = false;
    public static bool shoutao3 = false;
    public static bool shoutao4 = false;
    public static bool shoutao5 = false;

    Transform Miehuoqi;
    // Use this for initialization
    void Start () {
        // GameObject.Find returns only active objects, so 灭火 must be active when Start runs, and
        // it needs a child named Camera.
        Miehuoqi = GameObject.Find("灭火").transform.Find("Camera");
    }
    void OnMouseDown()
    {
        if (transform.name=="皮手套左")
        {
            shoutao1 = true;
            this.gameObject.SetActive(false);
        }
        else if(transform.name == "皮手套右")
        {
            shoutao2 = true;
            this.gameObject.SetActive(false);
        }
        else if (transform.name == "试电笔位置点")
        {
            shoutao3 = true;
            this.gameObject.SetActive(false);
        }
        else if (transform.name == "试电笔")
        {
            // The tester itself only hides; it sets no flag.
            this.gameObject.SetActive(false);
        }
        else if (transform.name == "线手套左")
        {
            shoutao4 = true;
            this.gameObject.SetActive(false);
        }
        else if (transform.name == "线手套右")
        {
            shoutao5 = true;
            this.gameObject.SetActive(false);
        }
        else if (transform.name == "灭火器" && ShiYanBuZhou.buzhou == 11)
        {
            // At step 11 the extinguisher camera takes the main camera's position and rotation
            // before Player is turned off, so the view carries on from where the user was looking.
            Miehuoqi.position = Camera.main.transform.position;
            Miehuoqi.rotation = Camera.main.transform.rotation;
            GameObject.Find("Player").SetActive(false);


            Miehuoqi.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
           
        }
        else if (transform.name == "管钳" && ShiYanBuZhou.buzhou == 10)
        {
            // At step 10 the wrench only hides; any other step or name does nothing.
            this.gameObject.SetActive(false);

        }
    }
}
