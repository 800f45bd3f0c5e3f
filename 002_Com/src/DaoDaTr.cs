/*
 * Hides its object the first time Player enters its trigger; bo is static, so once any instance
 * fires, all others ignore Player until some Start sets bo true again.
 */
using UnityEngine;

public class DaoDaTr : MonoBehaviour {
    public static bool bo;
    // Use this for initialization
    void Start () {
        bo = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (bo)
        {
            if (other.name == "Player")
            {
                this.GetComponent<BoxCollider>().enabled = false;
                bo = false;
                this.gameObject.SetActive(false);
            }

        }
    }
}
