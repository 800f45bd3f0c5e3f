/*
 * Shows a shared tooltip object while the pointer is over this UI element and hides it when the
 * pointer leaves. On enter, it writes produceMsg into the Text on the tooltip's first child and
 * places the tooltip next to the pointer, offset by half its own width and height toward the
 * corner chosen by showPostion.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIComponentProduce : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    /// <summary>
    /// 展示信息位置
    /// </summary>
    public ShowPostion showPostion;
    /// <summary>
    /// 展示信息
    /// </summary>
    public GameObject showImg;
    /// <summary>
    /// 显示文字
    /// </summary>
    public string produceMsg;


    public void OnPointerEnter(PointerEventData eventData) {
        showImg.SetActive(true);
        showImg.transform.GetChild(0).GetComponent<Text>().text = produceMsg;
        switch (showPostion) {
            case ShowPostion.DownLeft:
                // Subtracting half the screen size turns the bottom-left-based pointer position
                // into one measured from the screen centre. Example: on a 1920x1080 screen a
                // pointer at (960, 540) becomes (0, 0), and a 200x100 tooltip goes to (-100, -50).
                showImg.transform.localPosition = eventData.position - new Vector2(Screen.width / 2f, Screen.height / 2f) + new Vector2(-showImg.GetComponent<RectTransform>().rect.width / 2, -showImg.GetComponent<RectTransform>().rect.height / 2);
                break;
            case ShowPostion.DownRight:
                showImg.transform.localPosition = eventData.position - new Vector2(Screen.width / 2f, Screen.height / 2f) + new Vector2(showImg.GetComponent<RectTransform>().rect.width / 2, -showImg.GetComponent<RectTransform>().rect.height / 2);
                break;
            case ShowPostion.TopLeft:
                showImg.transform.localPosition = eventData.position - new Vector2(Screen.width / 2f, Screen.height / 2f) + new Vector2(-showImg.GetComponent<RectTransform>().rect.width / 2, showImg.GetComponent<RectTransform>().rect.height / 2);
                break;
            case ShowPostion.TopRight:
                showImg.transform.localPosition = eventData.position - new Vector2(Screen.width / 2f, Screen.height / 2f) + new Vector2(showImg.GetComponent<RectTransform>().rect.width / 2, showImg.GetComponent<RectTransform>().rect.height / 2);
                break;
            // Any other ShowPostion value still shows the new text but leaves the tooltip where it
            // last was.
            default:
                break;
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        showImg.SetActive(false);
    }
}
