/*
 * isSelsect is on after any collider other than 锤子 enters; 锤子 entering, or anything leaving,
 * clears it.
 */
using UnityEngine;

public class ShiMianBan : MonoBehaviour {
    public bool isSelsect;


    void OnTriggerEnter(Collider other)
    {
        if (other.name != "锤子")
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
