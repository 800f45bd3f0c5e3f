/*
 * Sets isSelsect while the object named 擦油布 is inside this trigger, and sets the shared
 * gaicolorbool on its entry; nothing here clears gaicolorbool.
 */
using UnityEngine;

public class CaYou : MonoBehaviour {
    [HideInInspector]
    public bool isSelsect;
    public static bool gaicolorbool = false;
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "擦油布")
        {
            isSelsect = true;
        gaicolorbool = true;
        }
        

    }
    void OnTriggerExit(Collider other)
    {
        if (other.name == "擦油布")
        {
            isSelsect = false;

        }
        
    }
}
