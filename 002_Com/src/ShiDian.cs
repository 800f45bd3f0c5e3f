using UnityEngine;

public class ShiDian : MonoBehaviour {
    bool isSelsect;
    public static bool bo = false;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

    public void ShockHand(float time)
    {
        isSelsect = false;
    }

    void OnMouseDown()
    {
        {
            // bo is static and only set true here, so it stays true after the first click.
            bo = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        isSelsect = false;

    }
}
