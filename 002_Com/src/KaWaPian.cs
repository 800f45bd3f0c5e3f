/*
 * isSelsect turns on when any collider other than 锤子 enters; 锤子 entering changes nothing, and any
 * exit clears it.
 */
using UnityEngine;

public class KaWaPian : MonoBehaviour {
    [HideInInspector]
    public bool isSelsect;
    void OnTriggerEnter(Collider other)
    {
        if (other.name != "锤子")
        {
            isSelsect = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        isSelsect = false;

    }
}
