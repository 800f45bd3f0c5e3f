/*
 * Turns a pivot's z rotation into a fill fraction each frame, rising as the pivot turns clockwise.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 支持UI进度条显示：根据Point的localEulerAngles.z设置fillAmount，img需设置为Filled模式
/// </summary>
public class UIPivotHandsliderChange : MonoBehaviour
{
    public Transform Point;
    Image _Image;
    void Start()
    {
        _Image = this.GetComponent<Image>();
    }

    void Update()
    {
        // For example, z 0 gives 0, z 270 gives 1/3, and z 90 gives 1.
        _Image.fillAmount = (360 - Point.transform.localEulerAngles.z) % 360 / 270;
    }
}
