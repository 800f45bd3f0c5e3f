/*
 * Makes this Image follow the mouse on the canvas named Canvas, offset 5 units right and up. It
 * stops following while any UI object is selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI2DanchoredPosition : MonoBehaviour
{
    private Canvas canvas;
    private Image pickedItem;

    private void Start()
    {
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        pickedItem = GetComponent<Image>();
    }

    private void Update()
    {
        //如果是与UGUI面板交互则不执行
        if (EventSystem.current.currentSelectedGameObject)
            return;

        // 计算出鼠标相对于Canvas的坐标
        Vector2 pos;
        // Passing a null camera treats the canvas as Screen Space - Overlay.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, null, out pos);

        // 将计算出的相对坐标赋值给选中的图片
        pickedItem.transform.localPosition = pos + new Vector2(5, 5);
    }
}
