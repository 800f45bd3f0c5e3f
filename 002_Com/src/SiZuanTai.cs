/*
 * The user clicks one of three named setting colliders to open an input panel, and the typed value
 * is then applied to the matching dial. Update raycasts on left-button release and writes the
 * clicked name into the name label. xiandingque reads that label to pick the dial, so the label is
 * the state linking the two methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class SiZuanTai : MonoBehaviour {


    public Biao nuiju;

    public Biao zhuanshu;

    //设置扭矩
    public Text name;
    public GameObject xianui;
    public InputField inputzhi;
    public GameObject[] xianding;
    RaycastHit hit;
    Ray ray;



    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonUp(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition); //射一条射线到世界空间

            // Only the first collider under the cursor is checked against the three names.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == "上扣扭矩限定")
                {
                    xianui.SetActive(true);

                    name.text = "上扣扭矩限定";
                }
                if (hit.collider.name == "钻书纽矩限定")
                {
                    xianui.SetActive(true);

                    name.text = "钻书纽矩限定";
                }
                if (hit.collider.name == "转速设定")
                {
                    xianui.SetActive(true);

                    name.text = "转速设定";
                }

            }

        }


    }

    public void xiandingque()
    {
        // An empty box leaves the panel open and changes nothing.
        if (inputzhi.text != string.Empty)
        {
            xianui.SetActive(false);
            if (name.text == "上扣扭矩限定")
            {
                // Each dial turns value/8 × 240 degrees about z, so an input of 4 gives 120
                // degrees and 8 gives 240.
                xianding[0].transform.localEulerAngles = new Vector3(0, 0, (float.Parse(inputzhi.text) / 8) * 240);
                inputzhi.text = string.Empty;

            }
            else if (name.text == "钻书纽矩限定")
            {
                xianding[1].transform.localEulerAngles = new Vector3(0, 0, (float.Parse(inputzhi.text) / 8) * 240);

                // The same value also drives nuiju, scaled by 160 per 8: an input of 4 sets f2 to
                // 80.
                nuiju.f2 = (float.Parse(inputzhi.text) / 8) * 160;

                inputzhi.text = string.Empty;

            }
            else if (name.text == "转速设定")
            {
                xianding[2].transform.localEulerAngles = new Vector3(0, 0, (float.Parse(inputzhi.text) / 8) * 240);

                // zhuanshu uses 250 per 8, so an input of 4 sets f2 to 125.
                zhuanshu.f2 = (float.Parse(inputzhi.text) / 8) * 250;

                inputzhi.text = string.Empty;

            }

        }


    }
}
