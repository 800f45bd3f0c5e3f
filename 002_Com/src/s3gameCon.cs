/*
 * Button handlers for a device scene. They load other scenes through Global, re-enable orbiting on
 * the Main Camera, spawn or remove one installation copy, and run an exit dialog. Confirming the
 * dialog returns from the introduction to device selection.
 */
using UnityEngine;

public class s3gameCon : MonoBehaviour {

    public GameObject TuiChuGame;
    public GameObject selectDeivceUI;
    public GameObject deviceIntroduceUI;
    public GameObject installPreafab;

    private GameObject prefab;

    public void loadSceneS1()
    {
        Global.global_name = "MainScene";

        Global.ShowLoadingUI();
    }

    //按键事件 --- 拆解

    public void loadSceneanChai()
    {
        GameObject.Find("Main Camera").GetComponent<Mogoson.UCamera.AroundAlignCamera>().enabled = true;
    }

    /// <summary>
    /// 产生预设件
    /// </summary>
    public void CreatInstall()
    {
        // A copy from an earlier call is removed first, as DestroyInstall would.
        if (prefab)
        {
            DestroyImmediate(prefab);
        }
        // Only one copy is tracked, in prefab, and DestroyInstall removes that one.
        prefab = Instantiate(installPreafab);
        prefab.transform.position = installPreafab.transform.position;
        prefab.SetActive(true);
    }

    public void DestroyInstall()
    {
        DestroyImmediate(prefab);
    }

    public void loadSceneYanShi()
    {
        Global.global_name = "YanShiScene";

        Global.ShowLoadingUI();
    }

    public void TuiChuUI()
    {
        TuiChuGame.SetActive(true);
    }

    public void TuiChuQueDing()
    {
        deviceIntroduceUI.SetActive(false);
        selectDeivceUI.SetActive(true);

        TuiChuGame.SetActive(false);

        // With the selection cleared, the next XuznZheLei enable opens kaifaUI instead of the
        // device panel.
        XuznZheLei.monomerName = string.Empty;
    }

    public void TuiChuQuXiao()
    {
        TuiChuGame.SetActive(false);
    }
}
