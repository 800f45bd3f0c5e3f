/*
 * Lets the user pick one object tagged CanSelect with a left click. Picking it adds a BoundRender
 * component to the object, shows the object's name on equipText and points the camera's
 * MouseTranslate at it. A right click removes that component and clears both the label and the
 * camera target.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoundRenderManager : MonoBehaviour
{
    public static int PublicUID;
    public static BoundRenderManager instance = null;

    Ray ray;
    public BoundRender tempBR;
    public GameObject equipText;


    private void Awake()
    {
        // Exposes the instance whose Awake ran most recently through a static field.
        instance = this;
    }

    void Update()
    {
        //射线光标
        if (Input.GetMouseButtonDown(1))
        {
            if (tempBR != null)
            {
                // Destroys only the BoundRender component and leaves the selected object in the
                // scene.
                Destroy(tempBR);
                tempBR = null;
                equipText.gameObject.SetActive(false);
                if (GetComponent<Mogoson.UCamera.MouseTranslate>() != null)
                {
                    GetComponent<Mogoson.UCamera.MouseTranslate>().aimTrans = null;
                }
            }
        }


        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            print("点击中了");
            if (Physics.Raycast(ray, out RaycastHit hit, 1000))
            {
                print("射线点击中了");
                if (hit.transform.tag == "CanSelect")
                {
                    // A new pick is taken only while nothing is selected, so the current selection
                    // must be cleared with a right click first.
                    if (tempBR == null)
                    {
                        print("射线点击中了，标签符合了");
                        tempBR = hit.transform.gameObject.AddComponent<BoundRender>();
                        equipText.gameObject.SetActive(true);
                        equipText.transform.GetChild(0).GetComponent<Text>().text = hit.transform.name;
                        if (GetComponent<Mogoson.UCamera.MouseTranslate>() != null)
                        {
                            GetComponent<Mogoson.UCamera.MouseTranslate>().aimTrans = hit.transform;
                        }
                    }
                }
            }
        }
    }
}
