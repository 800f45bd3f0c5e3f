/*
 * Switches between two study panels by a string name, and hides both when the study is quit.
 */
using UnityEngine;

public class OtherStudyControl : MonoBehaviour
{
    public GameObject laobao;
    public GameObject xiaofangqicai;

    public void SetStudtOBJActice(string objName)
    {
        // Any name other than the two cases leaves both panels as they are.
        switch (objName)
        {
            case "劳保用品":
                laobao.SetActive(true);
                xiaofangqicai.SetActive(false);
                break;
            case "消防器材":
                laobao.SetActive(false);
                xiaofangqicai.SetActive(true);
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// Returns to the technology-learning list (SelectModeUI) first, then hides both panels.
	/// </summary>
	public void QuitStudy()
	{
		// The UI manager opens the selection screen with no extra argument.
		UIMgr.GetInstance().OpenUI(TypeUI.SelectModeUI, null);
        laobao.SetActive(false);
		xiaofangqicai.SetActive(false);
	}



}
