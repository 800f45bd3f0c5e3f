/*
 * Zooms a UI element with the mouse wheel around the cursor. ScrollEvent steps the uniform scale
 * by 0.1 per call in the wheel's direction, then shifts pivot and position by the cursor's offset.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 缩放移动场景
/// </summary>
public class Test : MonoBehaviour
{
    /// <summary>
    /// 缩放
    /// </summary>
    public void ScrollEvent()
    {
        // 响应范围为组件本身范围
        // 缩小x、y方向的距离差异
        var tmpX = Input.mousePosition.x - this.transform.position.x;
        var tmpY = Input.mousePosition.y - this.transform.position.y;
        // 将x、y转为百分比
        var xPercent = tmpX / this.GetComponent<RectTransform>().rect.width / this.transform.localScale.x;
        var yPercent = tmpY / this.GetComponent<RectTransform>().rect.height / this.transform.localScale.y;
        //判断滚轮方向
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            //增加等比缩放值
            this.transform.localScale += Vector3.one * 0.1f;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            //减小等比缩放值
            this.transform.localScale += Vector3.one * -0.1f;
        }
        //添加轴心偏移百分比
        this.GetComponent<RectTransform>().pivot += new Vector2(xPercent, yPercent);
        //移动画面，使缩放对应画面本身
        this.transform.position += new Vector3(tmpX, tmpY, 0);
    }
}
