/*
 * Button handlers: one stores "MainScene" in Global.global_name and then calls
 * Global.ShowLoadingUI, and the other two show or hide TuiChuGame.
 */
using UnityEngine;
namespace Com.GalneRel.prisator
{
    public class gameController : MonoBehaviour
    {
        public GameObject TuiChuGame;

        public void loadSceneMain()
        {
            Global.global_name = "MainScene";

            Global.ShowLoadingUI();
        }

        public void TuiChuUI()
        {
            TuiChuGame.SetActive(true);
        }
        public void TuiChuQuXiao()
        {
            TuiChuGame.SetActive(false);
        }
    }
}
