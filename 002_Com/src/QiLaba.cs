/*
 * Advances JingPenShiGuStep.CurrentStepIndex once for each of three conditions: this object is
 * clicked, pump speed drops to 1 or less, or mechanical speed drops to 0.001 or less. Each
 * condition's label turns green when it is met.
 */
using UnityEngine;
using UnityEngine.UI;

public class QiLaba : MonoBehaviour
{
    public AudioSource _auido;
    public Text _text;
    public Text _textbeng;
    public Text _textzuanjinsudu;

    private void Start()
    {
        _auido = this.GetComponent<AudioSource>();
    }

    public  void OnMouseDown()
    {
        _auido.Play();
        // A label counts only until it is green, so repeated clicks or frames don't advance the
        // step again.
        if (_text.color != Color.green)
        {
            JingPenShiGuStep.CurrentStepIndex++;
        }
        _text.color = Color.green;
    }

    private void Update()
    {
        if (Manage.Control.DataControl.Instance.data.pumpSpeed_all <= 1)
        {
            if (_textbeng.color != Color.green)
            {
                JingPenShiGuStep.CurrentStepIndex++;
            }
            _textbeng.color = Color.green;
           
        }
        if (Manage.Control.DataControl.Instance.data.mechanicalSpeed <= 0.001)
        {
            if (_textzuanjinsudu.color != Color.green)
            {
                JingPenShiGuStep.CurrentStepIndex++;
            }
            _textzuanjinsudu.color = Color.green;
           
        }

        // From step 7 onward, sets YiliuControl.IcanJingPen every frame.
        if (JingPenShiGuStep.CurrentStepIndex >= 7)
        {
            YiliuControl.Instance.IcanJingPen = true;
        }
    }



    public void OnMouseUp()
    {
        _auido.Stop();
    }




}
