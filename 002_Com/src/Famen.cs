/*
 * Once zuanbool is set, rotates the object by one degree per frame for three seconds. kaiguan
 * picks the direction.
 */
using UnityEngine;


public class Famen : MonoBehaviour
{
    public float timefl;
    [HideInInspector]
    public bool kaiguan;
    public int i = 1;
    public bool zuanbool;

    int a;
    int b;
    int c;
    int d;

    void Start()
    {
        // When i is 1, the turn is about the z axis, +1 when kaiguan is set and -1 otherwise. Any
        // other i turns the object about the x axis instead.
        if (i == 1)
        {
            a = 0;
            b = 1;
            c = 0;
            d = -1;
        }
        else
        {
            a = 1;
            b = 0;
            c = -1;
            d = 0;
        }
    }

    void Update()
    {
        if (zuanbool == true)
        {
            timefl += Time.deltaTime;
            if (kaiguan == true)
            {
                transform.Rotate(a, 0, b);
            }
            else
            {
                transform.Rotate(c, 0, d);
            }

            if (timefl >= 3)
            {
                zuanbool = false;
                timefl = 0;
            }

        }


    }
}
