/*
 * Turns a needle toward an angle in proportion to a clamped reading. Each frame, Update reads the
 * needle's z rotation and kg moves it 0.5 degrees toward 270 * F2 / max.
 */
using Common.Controller;
using UnityEngine;
using UnityEngine.UI;
using static Main.Config.CacheController;

public class Biao : MonoBehaviour
{

    float fl ;
    public float f2 ;
    public float max;
    public GameObject Zhizhen;

    float jiaodu = 270;

    /// <summary>
    /// Clamps f2 into 0..max. For example, with max 100, an f2 of 120 gives 100, so the target
    /// becomes 270 degrees, and an f2 of 50 gives 135.
    /// </summary>
    public float F2
    {
        get
        {
            if (f2 < 0)
            {
                return 0;
            }
            else if (f2 > max)
            {
                return max;
            }
            return f2;
        }
        
    }

    private void Update()
    {
        fl = Zhizhen.transform.localEulerAngles.z;
        kg();
    }

    void kg()
    {


        if (Mathf.Abs(fl - jiaodu * F2 / max) <= 0.5f && fl>0)//差不多
        {
        }
        else
        {
            if (fl < jiaodu * F2 / max)
            {
                Zhizhen.transform.Rotate(new Vector3(0, 0, 0.5f));
            }
            else if (fl > jiaodu * F2 / max)
            {
                Zhizhen.transform.Rotate(new Vector3(0, 0, -0.5f));
            }
        }

    }

    /// <summary>
    /// Maps an angle in 0..360 to -180..180. For example, 270 becomes -90 and 90 stays 90.
    /// </summary>
    public float CheckAngle(float value)
    {
        float angle = value - 180;
        if (angle > 0)
        {
            return angle - 180;
        }

        return angle + 180;
    }
}
