using System.Web;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class XuznZheLei : MonoBehaviour
{
    public GameObject TuiChuGame;
    /// <summary>
    /// This is static, so the selection survives scene loads; string.Empty (null before the first
    /// choice) means no device is chosen.
    /// </summary>
    public static string monomerName;
    public GameObject kaifaUI;
    public GameObject dantixinxi;

    void OnEnable()
    {
        playapp();
    }

    void OnDisable()
    {
        TuiChuGame.SetActive(false);
        // Disabling this component closes the exit dialog and drops the current selection.
        monomerName = string.Empty;
    }

    public void XuanDanTi(string distr)
    {
        monomerName = distr;

    }
    /// <summary>
    /// 打开按键
    /// </summary>
    public void playapp()
    {

        // A chosen device opens its info panel; otherwise the general panel opens.
        if (!string.IsNullOrEmpty(monomerName))
        {
            dantixinxi.SetActive(true);
        }
        else
        {
            kaifaUI.SetActive(true);
        }
    }
    public void TuiChuQueDing()
    {
        SceneManager.LoadScene("Login");
    }
}
