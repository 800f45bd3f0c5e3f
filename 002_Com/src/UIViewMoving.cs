/*
 * Slides a panel in and out on each click of the Button on this object. Every click flips speed
 * between -1 and 1. It then uses DOTween to move rectTransform's local X or Y over dection
 * seconds, either to a shifted position or back to valueStart. At the same time it tweens this
 * object's scale so the sign of the X scale changes. The listener is added on enable and removed
 * on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIViewMoving : MonoBehaviour {

    /// <summary>
    /// 规定伸缩方向
    /// </summary>
    [HideInInspector]
    public enum TransDection
    {
        vec_X,
        vec_Y,
        BackVec_X,
        BackVec_Y
    }

    public RectTransform rectTransform;
    Vector2 Normalposition;
    /// <summary>
    /// Chooses the axis and the direction of the shift.
    /// </summary>
    public TransDection _VecDec;
    /// <summary>
    /// 伸缩初值，默认在屏幕外为700
    /// </summary>
    public float valueStart = 700;
    /// <summary>
    /// 伸缩速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 伸缩距离偏移量
    /// </summary>
    public float offset;
    /// <summary>
    /// 伸缩时间 默认1秒
    /// </summary>
    public float dection = 1;
  
    bool move;
    Vector2 targetposition;

    private void OnEnable()
    {
        Normalposition = rectTransform.position;
         
        this.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(); });
    } 
    private void OnDisable()
    {
        // RemoveAllListeners clears every listener on this Button, not only the one added in
        // OnEnable.
        this.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    void OnButtonClick()
    {
        move = true;
        // Any value other than -1, including the default 0, becomes -1, which selects the shifted
        // position; the next click gives 1, which goes back to valueStart.
        speed = speed == -1 ? 1 : -1;
        
        Vector3 localscale = Vector3.zero;
        switch (_VecDec)
        {
            case TransDection.vec_X:
                // Example: valueStart 700, width 300, offset 20 and speed -1 give 700 - 320 = 380.
                // BackVec_X with the same numbers gives 700 + 320 = 1020.
                float vec_x = speed == -1 ? valueStart + speed*(rectTransform.rect.width + offset) : valueStart;
                // Scale x is speed for vec_X and BackVec_Y and -speed for the other two, so its
                // sign flips with each click.
                localscale = new Vector3(1 * speed, 1, 1);
                rectTransform.DOLocalMoveX(vec_x, dection);
                break;
            case TransDection.vec_Y:
                localscale = new Vector3(-1 * speed, 1, 1);
                float vec_y = speed == -1 ? valueStart + speed*(rectTransform.rect.height + offset) : valueStart;
                rectTransform.DOLocalMoveY(vec_y, dection);
                break;
            case TransDection.BackVec_X:
                localscale = new Vector3(-1 * speed, 1, 1);
                float Bvec_x = speed == -1 ? valueStart - speed * (rectTransform.rect.width + offset) : valueStart;
                rectTransform.DOLocalMoveX(Bvec_x, dection);
                break;
            case TransDection.BackVec_Y:
                localscale = new Vector3(1 * speed, 1, 1);
                float Bvec_y = speed == -1 ? valueStart - speed * (rectTransform.rect.height + offset) : valueStart;
                rectTransform.DOLocalMoveY(Bvec_y, dection);
                break;
        }
       
         
        transform.DOScale(localscale, dection);
    }
   
}
