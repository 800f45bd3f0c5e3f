/*
 * Toggles two scene objects and the GameManage object together, then picks the skybox from
 * GameManage's new state.
 */
using UnityEngine;

public class ChangeActiveState : MonoBehaviour
{
    public GameObject[] qinahuangobj;
    public GameObject gameManage;

    public Material _normalSkybox;
    public Material _dismountingSkybox;

    public void Switch()
    {
        qinahuangobj[1].SetActive(!qinahuangobj[1].activeInHierarchy);
        qinahuangobj[0].SetActive(!qinahuangobj[0].activeInHierarchy);

        // GameObject.Find returns only active objects. Once GameManage is hidden, the reference
        // cached on an earlier call is what lets it be shown again.
        if (GameObject.Find("GameManage") != null)
        {
            gameManage = GameObject.Find("GameManage");
        }
        
        if (gameManage != null)
        {
            gameManage.SetActive(!gameManage.activeSelf);
        }

        if (gameManage != null && gameManage.activeInHierarchy)
        {
            RenderSettings.skybox = _normalSkybox;
        }
        else if (gameManage != null)
        {
            RenderSettings.skybox = _dismountingSkybox;
        }

    }


}
