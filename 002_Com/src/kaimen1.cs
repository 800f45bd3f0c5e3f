using UnityEngine;

public class kaimen1 : MonoBehaviour {
    public static bool bo=false;

    void OnMouseDown()
    {
        {
            // bo is static and shared by every door using this script. True sets yaw -297.6, false
            // sets -180.
            bo = !bo;

            if (!bo)
            {
                transform.eulerAngles = new Vector3(0, -180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, -297.6f, 0);
            }
        }
    }
}
