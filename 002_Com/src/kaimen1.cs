using UnityEngine;

public class kaimen1 : MonoBehaviour {
    public bool bo=false;

    void OnMouseDown()
    {
        {
            // Each door keeps its own bo. True sets yaw -297.6, false sets -180.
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
