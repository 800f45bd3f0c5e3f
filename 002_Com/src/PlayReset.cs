/*
 * Reset places this object at the fixed world position (21, 0, -11).
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayReset : MonoBehaviour {

    public void Reset()
    {
        this.transform.position = new Vector3(21.0f, 0.0f, -11.0f);
    }
}
