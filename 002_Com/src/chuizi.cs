/*
 * Sets the static flags wai, nei and shoubing from the collider that enters this trigger, so other
 * scripts can read which part it touches.
 */
using UnityEngine;

public class chuizi : MonoBehaviour {
    public static bool wai;
    public static bool nei;
    bool bo = true;
    public static bool shoubing;
    void OnTriggerEnter(Collider other)
    {
        // Each named part sets its own flag and clears the other two; a collider with any other
        // name leaves the flags as they were.
        if (other.name == "多余石棉板外")
        {
            wai = true;
            nei = false;
            shoubing = false;
        }
        if (other.name == "多余石棉板内")
        {
            nei = true;
            wai = false;
            shoubing = false;
        }
        if (other.name == "新法兰垫片")
        {
            shoubing = true;
            wai = false;
            nei = false;

        }
        bo = true;

    }
    void OnTriggerExit(Collider other)
    {
        {
            // Any collider leaving clears all three flags, even one that set none.
            wai = false;
            nei = false;
            bo = false;
            shoubing = false;
        }
    }
}
