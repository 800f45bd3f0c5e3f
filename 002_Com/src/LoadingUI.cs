/*
 * Loads a scene asynchronously by the name given in LoadingArgs. Once loading is done, it closes
 * the loading panel according to the selected operating mode. The polling coroutine runs on the
 * GameInit instance and checks the operation once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingArgs : UIArgs
{
    public string LoadSceneName;

    public LoadingArgs()
    {

    }

}

public class LoadingUI : BaseUI
{
    AsyncOperation aop;

    public override TypeUI selfType => TypeUI.LoadingUI;

    public override void Dispose()
    {

    }

    public override void InitData(UIArgs args)
    {
        // With as, an argument of another type becomes null and the next line throws.
        var part = args as LoadingArgs;
        aop = SceneManager.LoadSceneAsync(part.LoadSceneName);
        GameInit.GetInstance().StartCoroutine(WaitChangeScene());
    }

    public override void InitUI()
    {

    }

    IEnumerator WaitChangeScene()
    {
        while (true)
        {
            if (aop.isDone)
            {//切换完成  关闭当前UI
                switch (GameInit.GetInstance().operateMode)
                {
                    // In this mode the panel is left open and only a log message is written.
                    case SelectOperMode.NULL:
                        Debug.Log("请先选择模式再进入");
                        break;
                    case SelectOperMode.TechnologyLearning:
                        UIMgr.GetInstance().CloseUI(TypeUI.LoadingUI, true);
                        break;
                    case SelectOperMode.SDAndDCSOperate:
                        UIMgr.GetInstance().CloseUI(TypeUI.LoadingUI, true);
                        UIMgr.GetInstance().OpenUI(TypeUI.LoginUI);//钻进与DCS：场景加载后连接DCS房间
                        break;
                    case SelectOperMode.EquipmentToLearn:
                        UIMgr.GetInstance().CloseUI(TypeUI.LoadingUI, true);
                        break;
                    case SelectOperMode.HSE:
                        UIMgr.GetInstance().CloseUI(TypeUI.LoadingUI, true);
                        break;
                    default:
                        break;
                }
                // Leaves the loop after the first completed check, which ends the coroutine.
                break;

            }
            else
            {
                yield return null;
            }
        }
    }
}
