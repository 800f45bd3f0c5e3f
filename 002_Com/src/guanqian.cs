/*
 * At step 10 a click swaps huozai[0] for huozai[1], plays anim, turns off box and sets wanbool;
 * clicks at other steps are ignored, and kaiqi is only reset in Start.
 */
using UnityEngine;

public class guanqian : MonoBehaviour {
    public static bool kaiqi;
    public GameObject[] huozai;
    public Animation anim;
    public BoxCollider box;
    public static  bool wanbool;
    // Use this for initialization
    void Start () {
        kaiqi = false;
        wanbool = false;
	}
	
	// Update is called once per frame
	void Update () {

    }
    void OnMouseDown()
    {
        if (ShiYanBuZhou.buzhou != 10)
        {
            return;
        }
        // huozai must hold at least two objects.
        huozai[0].SetActive(false);
        huozai[1].SetActive(true);
        anim.Play();
        box.enabled = false;
        wanbool = true;
    }
    void OnTriggerExit(Collider other)
    {

    }
}
