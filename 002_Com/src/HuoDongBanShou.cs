/*
 * Sets isSelsect while 法兰螺母 is in the trigger; another collider entering, or any collider leaving,
 * clears it.
 */
using UnityEngine;

public class HuoDongBanShou : MonoBehaviour {
    [HideInInspector]
    public bool isSelsect;
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "法兰螺母")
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
