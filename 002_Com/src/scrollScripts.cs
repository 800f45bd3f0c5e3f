/*
 * Plays an opening slide for a scroll view. hudong drops the content to y -491, and Update then
 * moves it up 2 units a frame until y reaches 50. After that, the ScrollRect becomes elastic and
 * is snapped to the top once.
 */
using UnityEngine;

public class scrollScripts : MonoBehaviour {

    bool isOpen;
    public Transform _content;
    bool bo = true;
    // Use this for initialization
    void Start () {
        hudong();
    }

    // Update is called once per frame
    void Update () {
        if (_content.GetComponent<RectTransform>().localPosition.y < 50 && isOpen)
        {
            _content.Translate(new Vector3(0,1,0)*2);
        }
        else if(_content.GetComponent<RectTransform>().localPosition.y >= 50)
        {
            GetComponent<UnityEngine.UI.ScrollRect>().movementType = UnityEngine.UI.ScrollRect.MovementType.Elastic;
            if (bo)
            {
                GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 1f;
                // Because bo is never reset, later hudong calls replay the slide without snapping
                // to the top again.
                bo = false;
            }
            
            isOpen = false;
        }
    }

    public void hudong()
    {
        _content.transform.localPosition = new Vector3(0, -491,0);
        isOpen = true;
    }
}
