/*
 * Hovering shows the object's own first child as a name tooltip, and each click turns the object
 * 90 degrees about y in alternating direction. The first click marks the open text green and
 * advances the shared step index. The next click advances it again and marks the close text green,
 * if that text is set, and later clicks leave the step index unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowValueInfo : MonoBehaviour
{
    public Text _textopen;
    public Text _textclose;
    private int dir = 1;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnMouseEnter()
    {
        this.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = this.transform.name;
        this.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void OnMouseExit()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void OnMouseDown()
    {
        this.transform.Rotate(0, 90 * dir, 0);
        dir *= (-1);
        if (_textclose && _textclose.color != Color.green && _textopen.color == Color.green)
        {
            JingPenShiGuStep.CurrentStepIndex++;
            _textclose.color = Color.green;
        }
        if (_textopen.color != Color.green)
        {
            JingPenShiGuStep.CurrentStepIndex++;
        }
        _textopen.color = Color.green;
    }
}
