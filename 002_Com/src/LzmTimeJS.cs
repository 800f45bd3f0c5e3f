/*
 * Counts a timer down once per second and shows it as hours:minutes:seconds. Other scripts pause
 * it through sjsdbool, and Start resets the static flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// 时间计时控制。从文件中读分钟数
/// </summary>
public class LzmTimeJS : MonoBehaviour {
	//小时：分钟：秒
	public Text timetext;                   //时间计数文本
	[HideInInspector] public static bool ysbool;	//演示题目是完是由步骤经在text进行判断；
	[HideInInspector] public static bool sjsdbool = true;		//计时的停顿；
	private int timeys = 300;                            // 时间
	private bool startbool = true;                          // 开始
	public static bool diantishi;                        // 点提示；
	public static bool kaohebool;                        // 考核界面的开关；
	public GameObject[] UIyin;                              // 题目界面的UI隐藏
	// Use this for initialization
	void Start () {
		ysbool = false;
		sjsdbool = true;
		kaohebool = false;
		// If the file exists, its whole text must parse as an integer or int.Parse throws. The
		// value replaces the default 300 and counts as seconds.
		string path = Path.Combine(Application.streamingAssetsPath, "分钟.txt");
		FileInfo fileInfo = new FileInfo(path);

		if (fileInfo.Exists) {
			using (StreamReader reader = new StreamReader(path)) {
				timeys = int.Parse(reader.ReadToEnd());
			}
		}
		InvokeRepeating("JsTime", 1f, 1f);		// 每秒计时一次
	}
	
	// Update is called once per frame
	void Update () {
	}

// 时间计时
	void JsTime() {
		if (sjsdbool) {
			if (timeys > 0) {
				timeys--;
			}
		}
		// For example, 3725 gives 01:02:05. The count stops at 0, and the text still refreshes
		// while paused.
		timetext.text = string.Format("{0:d2}:{1:d2}:{2:d2}",timeys/(60*60),(timeys/60)%60, timeys%60);
	}
	public void fenshu() {
		foreach (GameObject go in UIyin) {
			go.SetActive(false);
		}
	}

}
