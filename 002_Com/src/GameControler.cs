/*
 * Shows or hides three effect objects in response to global events. It subscribes in Awake and
 * unsubscribes in OnDestroy, so no handler outlives this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControler : MonoBehaviour
{

    [SerializeField]
    public GameObject _yiLiuEff;
    [SerializeField]
    public GameObject _JingPenEff;


    [SerializeField]
    public GameObject renliupenpao;
    [SerializeField]
    public GameObject backui;

    public void Awake()
    {
        GlobalEvent.AddEvent(EventEnum.YiLiuEvent, StartYiLiu);

        GlobalEvent.AddEvent(EventEnum.JingPenEvent, StartJingPen);
        GlobalEvent.AddEvent(EventEnum.RenWuEvent, StartRenLiu);


    }

    private void OnDestroy()
    {
        GlobalEvent.RemoveEvent(EventEnum.YiLiuEvent, StartYiLiu);
        GlobalEvent.RemoveEvent(EventEnum.JingPenEvent, StartJingPen);
        GlobalEvent.RemoveEvent(EventEnum.RenWuEvent, StartRenLiu);
    }



    private void StartYiLiu(params object[] args)
    {
        // Each handler casts its first argument to bool, so a missing or non-bool argument throws.
        bool active = (bool)args[0];
        _yiLiuEff.SetActive(active);
    }

    private void StartJingPen(params object[] args)
    {
        bool active = (bool)args[0];
        _JingPenEff.SetActive(active);
    }
    private void StartRenLiu(params object[] args)
    {
        bool active = (bool)args[0];
        renliupenpao.SetActive(active);

        // Registers a QXTimer callback with the value 10 that activates backui. This happens on
        // every RenWuEvent, including those that hide the effect.
        QXTimer.Instance.Register(10, param =>
        {
            backui.SetActive(true);
            return true;
        });


    }



    public void Back2Main()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }


}
