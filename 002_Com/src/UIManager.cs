using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour 
{
    public Text Text_promptMessage;             //提示消息文本框
    public Text Text_Score;                     //分数文本框
    public Text Name_text;                      //姓名文本框
    public GameObject ScoreGameObject;          //最终成绩项
    public Button huozaibaojing;
    public Button Button_Next;


    void Awake()
    {
    }
    /// <summary>
    /// 初始化清空提示框
    /// </summary>
    public void Init()
    {
        Text_promptMessage.text = string.Empty;
    }

	//Update is called once per frame
	void Update () 
    {
    }
    
    /// <summary>
    /// 应用程序退出
    /// </summary>
    public void TuichuApp()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();                 //应用程序退出
    }

    public void shiyantui()
    {
        // Index 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// 缓冲面板消息提示
    /// </summary>
    /// <param name="key"></param>
    /// <param name="paramsListObjects"></param>
    public void StepromptMessage(int key, params object[] paramsListObjects)
    {
        float scoreUI = (float)paramsListObjects[1];
        
        // The score is floored for display, so 87.9 shows as 87.
        Text_Score.text = Mathf.FloorToInt(scoreUI).ToString();
        string textString = (string)paramsListObjects[0];
        Text_promptMessage.text =  textString;
    }
}
