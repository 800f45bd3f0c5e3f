/*
 * Shows the tooltip obj, labelled with this object's name, while the mouse is over it. Each click
 * turns the object 90 degrees about z, alternating direction. The first click, while the text is
 * not yet green, advances the shared step index once and turns the text green.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFpqInfo : MonoBehaviour
{
    public Transform obj;
    public Text _text;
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
        obj.GetChild(0).GetComponent<Text>().text = this.transform.name;
        obj.gameObject.SetActive(true);
    }

    public void OnMouseExit()
    {
        obj.gameObject.SetActive(false);
    }

    public void OnMouseDown()
    {
        this.transform.localEulerAngles += dir * new Vector3(0, 0, 90);
        dir *= (-1);
        if (_text.color != Color.green)
        {
            JingPenShiGuStep.CurrentStepIndex++;
        }
        _text.color = Color.green;
    }
}
