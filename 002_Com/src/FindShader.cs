/*
 * Saves the start position of the Player-tagged object so FuweiPostion can put it back.
 * ReturnLogin loads the Login scene and opens the first login UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FindShader : MonoBehaviour
{
    public Shader transDiffuse;
    public Shader particleAdd;
    public Vector3 pos;
    void Start()
    {
        pos = GameObject.FindGameObjectWithTag("Player").transform.position;
    }
    public void ReturnLogin()
    {
        Application.LoadLevel("Login");
        UIMgr.GetInstance().OpenUI(TypeUI.FirstLoginUI,null);
    }
    public void FuweiPostion()
    {
        GameObject.FindGameObjectWithTag("Player").transform.position = pos;
    }
}
