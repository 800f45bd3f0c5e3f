/*
 * Switches between two cameras: Move shows c2 and hides c1, and Move1 does the reverse.
 */
using UnityEngine;

public class MinimapMove : MonoBehaviour {
    //地图摄像头
    public Camera c1;
    public Camera c2;

    public void Move()
    {
        c1.gameObject.SetActive(false);
        c2.gameObject.SetActive(true);
    }
    public void Move1()
    {
        c1.gameObject.SetActive(true);
        c2.gameObject.SetActive(false);
    }
}
