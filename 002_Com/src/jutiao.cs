/*
 * isSelsect is true after 上法兰 or 下法兰 enters; any other collider entering, or any collider leaving,
 * clears it.
 */
using UnityEngine;

public class jutiao : MonoBehaviour {
    [HideInInspector]
    public bool isSelsect;
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "上法兰" || other.name == "下法兰")
        {
            isSelsect = true;
        }
        else
        {
            isSelsect = false;
        }

    }
    void OnTriggerExit(Collider other)
    {
        isSelsect = false;

    }
}
