/*
 * Enter, keypad Enter or a button call adds the input line to the chat text, and two toggles show
 * or hide the map and weather objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class tongxun : MonoBehaviour{
    public static tongxun instance;
    public InputField shuru;
    public ScrollRect scr;
    public Text liaotian;



    bool ditubool;
    public GameObject dituobj;
    bool tuqibool;
     public GameObject tianqiobj;
    

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.KeypadEnter)|| Input.GetKeyDown(KeyCode.Return))
        {
            fasong();
        }

        
	}

    public void fasong()
    {
        // Empty input is ignored, so pressing Enter again adds no blank lines; each sent line gets
        // a fixed speaker label and a newline.
        if (shuru.text != string.Empty)
        {
            liaotian.text += "张三：" + shuru.text + "\n";
            shuru.text = string.Empty;

            // 0 is the bottom of the scroll view, so the newest line is shown.
            scr.verticalNormalizedPosition = 0;
        }



    }

    public void ditu()
    {
        // Both flags start false, so the first call to each toggle shows its object.
        ditubool = !ditubool;
        dituobj.SetActive(ditubool);
    }

    public void tianqi()
    {
        tuqibool = !tuqibool;
        tianqiobj.SetActive(tuqibool);
    }
}
