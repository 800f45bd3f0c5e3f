/*
 * Switches a RectTransform between filling its parent's anchors and its original ones. quan
 * stretches the anchors to 0..1, and yuan restores the anchors saved in Start.
 */
using UnityEngine;

public class fangda : MonoBehaviour {

    public RectTransform shipintr;
    public RectTransform fadadian;
    Vector2 v2min;
    Vector2 v2max;
    // Use this for initialization
    void Start () {

        v2min = shipintr.anchorMin;
        v2max = shipintr.anchorMax;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void quan()
    {
        shipintr.anchorMin = new Vector2(0,0);
        shipintr.anchorMax = new Vector2(1,1);

    }
    public void yuan()
    {
        shipintr.anchorMin = v2min;
        shipintr.anchorMax = v2max;

    }
}
