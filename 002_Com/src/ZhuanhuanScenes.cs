/*
 * Drives the login screen and scene controls for the player camera. Enter in either form submits
 * the login, which needs both fields filled and then shows the map and the name. After login, G
 * toggles a lamp object and F toggles between walking and flying: flying lifts the camera 10
 * units, swaps the RPG_Camera1 component for CameraFlyController and hides the player. Buttons
 * also open or close the exit dialog, reset the player's position, cycle the time-of-day objects
 * and show the fourth one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class ZhuanhuanScenes : MonoBehaviour
{
	/// <summary>
	/// Static, so other scripts can read the logged-in name.
	/// </summary>
	public static string namestr;
	public  Text nametext;
	public GameObject dengluui;
	public InputField xuehao;
	public InputField xingming;
	public GameObject player;
	public GameObject tuichuui;
	public GameObject zhuxian;
	public GameObject ditu;
	bool bo=false;
	public GameObject tianqizhe;
	public GameObject tianqiobj;
	public tongxun to;
	public GameObject[] baishike;
	public Text baitext;
    public GameObject playdeng;
    bool dengbool = false;

    // Use this for initialization
    void Start(){
		dengluui.SetActive(true);
		xuehao.ActivateInputField();
		xingming.ActivateInputField();


	}
	
	// Update is called once per frame
	void Update(){

        // Checked every frame, so pressing Enter with a field empty just keeps the login screen.
        if (Input.GetKeyDown(KeyCode.KeypadEnter)||Input.GetKeyDown(KeyCode.Return)) {
			denglu();
		}
		zhuan();
	}
	public void zhuan(){
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				
			}
		}

        // Key toggles work only once the login UI is hidden.
        if (Input.GetKeyDown(KeyCode.G))
        {
            if (!dengluui.activeInHierarchy)
            {
                dengbool = !dengbool;
                playdeng.SetActive(dengbool);
            }
        }

        if (Input.GetKeyDown(KeyCode.F)) {
			if (!dengluui.activeInHierarchy) {


				bo = !bo;
				if (bo == true) {
					if (tianqiobj.activeInHierarchy == true) {

						to.tianqi ();
					}
					tianqizhe.SetActive (true);
					// The lift is not undone when flying is switched off.
					transform.position = transform.position + new Vector3 (0, 10, 0);
					GetComponent<RPG_Camera1> ().enabled = false;
					GetComponent<CameraFlyController> ().enabled = true;
					player.SetActive (false);
				} else {
					
					tianqizhe.SetActive (false);
					GetComponent<RPG_Camera1> ().enabled = true;
					GetComponent<CameraFlyController> ().enabled = false;
					player.SetActive (true);
				}
			}
		}
        
	}
	//处理登录界面
	public void denglu(){
		
        // Both fields must be non-empty; the name field's text is stored and shown.
        if (!xuehao.text.Equals(string.Empty) && !xingming.text.Equals(string.Empty))
        {
            ditu.SetActive(true);
            namestr = xingming.text;
            nametext.text = xingming.text;
            dengluui.SetActive(false);
        }
	}
	//退出游戏
	public void quit(){
		Application.Quit ();
	}
	//回归到出水口的位置跳转
	public void guiwei(){
		// Moves the player to a fixed spot and clears its rotation.
		player.transform.position = new Vector3 (-23.38f, 0.0f, -10.73f);
		player.transform.rotation = Quaternion.identity;
		
	}
	public void jintui(){
		tuichuui.SetActive (true);
		zhuxian.SetActive (true);
	}
	public void quxiao(){
		tuichuui.SetActive (false);
		zhuxian.SetActive (false);
	}
	/// <summary>
	/// Cycles baishike 0 → 1 → 2 → 0 with the matching time text; it uses the first three entries,
	/// and wan uses a fourth.
	/// </summary>
	public void baitian(){
		if (baishike [0].activeInHierarchy) {
			baishike [0].SetActive (false);
			baishike [1].SetActive (true);
			baitext.text = "12:00 PM";
		} else if (baishike [1].activeInHierarchy) {
			baishike [1].SetActive (false);
			baishike [2].SetActive (true);
			baitext.text = "05:00 PM";
		} else if (baishike [2].activeInHierarchy) {
			baishike [2].SetActive (false);
			baishike [0].SetActive (true);
			baitext.text = "07:00 AM";
		}else{
			baishike [0].SetActive (false);
			baishike [1].SetActive (true);
			baitext.text = "12:00 PM";
		}


	}
	/// <summary>
	/// Only shows entry 3; nothing here hides it again.
	/// </summary>
	public void wan(){
		if (!baishike [3].activeInHierarchy) {
			baishike [3].SetActive (true);
		}
	}
}
