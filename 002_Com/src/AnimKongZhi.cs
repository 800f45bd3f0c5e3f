/*
 * Each frame sets the static shangxia to 1, 2 or 0 as tr rose, fell or kept its height since the
 * last frame, and sets the static fl to the distance from dian[0] to dian[1].
 */
using UnityEngine;

public class AnimKongZhi : MonoBehaviour {

    public Transform[] dian;
    public Transform tr;
    public static float fl;
    float panfl;

	// Update is called once per frame
	void Update () {
        if ((tr.transform.position.y - panfl) > 0)
        {
            shangxia = 1;
        }
        else if ((tr.transform.position.y - panfl) < 0)
        {
            shangxia = 2;
        }
        else
        {
            shangxia = 0;
        }
        // panfl starts at 0, so the first frame compares the height against zero.
        panfl = tr.transform.position.y;
        fl = Vector3.Distance(dian[0].position, dian[1].position);
    }
    public static int shangxia = 1;
}
