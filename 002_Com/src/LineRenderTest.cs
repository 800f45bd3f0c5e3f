/*
 * Logs the first transform's world and local positions once, at start.
 */
using UnityEngine;

public class LineRenderTest : MonoBehaviour
{
    public Transform[] transes;

    void Start()
    {
        Debug.Log("世界坐标：" + transes[0].position);
        Debug.Log("本地坐标：" + transes[0].localPosition);
    }


    void Update()
    {

    }

}
