/*
 * Plays the parts in part one step at a time as a take-apart sequence, then backward as
 * reassembly. Start fills zd, a per-part may-play flag, and sx, a map from 1-based step to part.
 * Update calls Cz each frame while Chaiting and playbool are both set. Cz moves bushu by one step
 * and then holds SuoDing false until that step's clip stops. AnZhung switches to reverse once all
 * steps are done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DemoAnim : MonoBehaviour {
	/// <summary>
	/// 这是一个通用化的动画脚本。
	/// 
	/// 这个动画脚本适用于在主界面多次播放动画。
	/// 被播放的物体需要添加两个组件，一个是 Animation 另一个是碰撞体。
	/// 被播放的物体的父物体可以也是一个播放物体要添加 Animation 和碰撞体
	/// 但是父物体的子物体不能用同一个 animation，
	/// 应为骨骼动画会播放顺序会混乱
	/// </summary>

	private static DemoAnim instance;						//  定义一个静态变量。
	public GameObject ga;                                   // 获取播放物体父物体
	public GameObject[] part;                               // 这个数组存放 要播放的物体
	/// <summary>
	/// Keyed by part. True marks the part whose step may play next. A part listed twice makes Start
	/// throw on Add.
	/// </summary>
	public Dictionary<GameObject, bool> zd;
	/// <summary>
	/// For example, after the first step bushu is 1 and sx[1] is part[0], the part just played.
	/// </summary>
	public Dictionary<int, GameObject> sx;
	private int bushu;                                      // 记录现在该播放的物体个数
	public Text buText;                                     // buText用于显示步数
	/// <summary>
	/// True while no step clip is running. Cz starts a step only when it is true.
	/// </summary>
	private bool SuoDing = true;							// 锁定，每次播放期间不允许播放动画。
	private int tsbushu = -1;
	private bool BiaoqianBool;								// 标签bool 控制标签的关与开
	private bool ChaiEndBool;                               // 控制拆的方向往上还是往下
	private bool houbool = true;
	[HideInInspector] public bool Chaiting = true;			// 拆卸的 bool 值
	public Text ChaiAnTextBool;								// 显示拆除与安装bool的 Text：
	public Button WzbqButton;								// 物质标签按钮
	public Button StartButton;                              // 开始按钮
	[HideInInspector]
	public bool playbool;										// 播放用的bool

	/// <summary>
	/// Each listed name found in the scene overwrites instance, so the last match in list order
	/// wins. It stays null if none is found.
	/// </summary>
	static public DemoAnim Instance
	{
		get
		{
			if (instance == null)
			{
				if (GameObject.Find("管壳式换热器"))
				{
					instance = GameObject.Find("管壳式换热器").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("U型管换热器")) {
					instance = GameObject.Find("U型管换热器").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("水环真空泵")) {
					instance = GameObject.Find("水环真空泵").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("浮头式换热器")) {
					instance = GameObject.Find("浮头式换热器").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("板式塔")) {
					instance = GameObject.Find("板式塔").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("板翅式换热器")) {
					instance = GameObject.Find("板翅式换热器").GetComponent<DemoAnim>();
				}

				if (GameObject.Find("单级离心泵")) {
					instance = GameObject.Find("单级离心泵").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("板式换热器")) {
					instance = GameObject.Find("板式换热器").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("闸阀")) {
					instance = GameObject.Find("闸阀").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("螺杆压缩机")) {
					instance = GameObject.Find("螺杆压缩机").GetComponent<DemoAnim>();
				}

				
				if (GameObject.Find("往复式柱塞泵")) {
					instance = GameObject.Find("往复式柱塞泵").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("往复式压缩机")) {
					instance = GameObject.Find("往复式压缩机").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("截止阀")) {
					instance = GameObject.Find("截止阀").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("单级离心泵")) {
					instance = GameObject.Find("单级离心泵").GetComponent<DemoAnim>();
				}

				if (GameObject.Find("离心鼓风机")) {
					instance = GameObject.Find("离心鼓风机").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("卧螺离心机")) {
					instance = GameObject.Find("卧螺离心机").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("加热炉")) {
					instance = GameObject.Find("加热炉").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("填料塔")) {
					instance = GameObject.Find("填料塔").GetComponent<DemoAnim>();
				}
				if (GameObject.Find("离心压缩机")) {
					instance = GameObject.Find("离心压缩机").GetComponent<DemoAnim>();
				}

			}

			return instance;                                // 返回 instance
		}
	}

	private void Awake() {
		Chaiting = true;
	}



	private void Start() {
		zd = new Dictionary<GameObject, bool>();
		sx = new Dictionary<int, GameObject>();
		WzbqButton.onClick.AddListener(WenZhiBiaoQuan);		// 物质标签
		StartButton.onClick.AddListener(StartBool);			// 开始兼安装按钮
		// 注册物体到控制器列表
		for (int i = 0; i <part.Length  ; i++) {
			zd.Add(part[i], false);
			sx.Add(i + 1, part[i]);
		}
		// Only the first part starts playable, and each played step unlocks the next. An empty
		// part array throws here.
		zd[part[0]] = true;      // 第一个部件可以播放
	}

	private void Update() {		
		// The menu clears Chaiting to halt stepping. The counter and label hiding run every frame
		// regardless.
		if (Chaiting&&playbool) {
			Cz();                                       // 拆除
		}
			buShuzt();                                      // 步数记录
			BiaoQianBool();
	}
	public void Cz() {
		if (SuoDing) {
			if (!ChaiEndBool) {								// Bushu 小于零件的 Length 也小于零件的 Length，那么零件的个数可以进步；
				// A part with its own Animation plays it when its own flag is set. A part without
				// one plays its parent's Animation, gated by the parent's flag.
				if (bushu < part.Length) {                  // 开始让对象播放动画
					if (part[bushu].GetComponent<Animation>()) {
						if (zd[part[bushu]]) {
							if (part[bushu].transform.Find("Canvas")) {
								part[bushu].transform.Find("Canvas").gameObject.SetActive(BiaoqianBool);
							}
							// bushu rises before Chaijie runs, so Chaijie sees the new count. For
							// example, with 4 parts, playing part[3] makes bushu 4.
							bushu++;
							part[bushu - 1].GetComponent<Animation>().Play();
							Chaijie();
							// On the last step bushu equals part.Length, so there is no next part
							// to unlock.
							if ((bushu + 1) <= part.Length) {
								zd[part[bushu]] = true;
							}
						}
					}

					else if (part[bushu].transform.parent && part[bushu].transform.parent.GetComponent<Animation>() && zd[part[bushu].transform.parent.gameObject]) {
						// The parent flag lookup above requires the parent itself to be listed in
						// part, or it throws.
						if (part[bushu].transform.Find("Canvas")) {
							part[bushu].transform.Find("Canvas").gameObject.SetActive(BiaoqianBool);
						}
						bushu++;
						part[bushu - 1].transform.parent.GetComponent<Animation>().Play();
						Chaijie();
						if ((bushu + 1) <= part.Length) {
							zd[part[bushu]] = true;
						}
					}

				}
			}
			else if (bushu > 0) {
				if (part[bushu - 1].GetComponent<Animation>()) {
					if (zd[ part[bushu - 1]]) {
						if (part[bushu - 1].transform.Find("Canvas")) {
							part[bushu - 1].transform.Find("Canvas").gameObject.SetActive(BiaoqianBool);
						}
						bushu--;
						// Speed -1 with time set to the clip length makes Play run the clip
						// backward from its end.
						part[bushu].GetComponent<Animation>()[part[bushu].GetComponent<Animation>().clip.name].speed = -1;
						part[bushu].GetComponent<Animation>()[part[bushu].GetComponent<Animation>().clip.name].time = part[bushu].GetComponent<Animation>()[part[bushu].GetComponent<Animation>().clip.name].length;
						part[bushu].GetComponent<Animation>().Play();
						Chaijie();
						if (bushu > 0) {
							zd[part[bushu - 1]] = true;
						}

					}
				}
				else if(part[bushu-1].transform.parent&& part[bushu - 1].transform.parent.GetComponent<Animation>() && part[bushu - 1].tag == "Part" && zd[ part[bushu - 1] ]) {
					if (part[bushu-1].transform.Find("Canvas")) {
						part[bushu-1].transform.Find("Canvas").gameObject.SetActive(BiaoqianBool);
					}
						bushu--;
						part[bushu].transform.parent.GetComponent<Animation>()[part[bushu].transform.parent.GetComponent<Animation>().clip.name].speed = -1;
						part[bushu].transform.parent.GetComponent<Animation>()[part[bushu].transform.parent.GetComponent<Animation>().clip.name].time = part[bushu].transform.parent.GetComponent<Animation>()[part[bushu].transform.parent.GetComponent<Animation>().clip.name].length;
						part[bushu].transform.parent.GetComponent<Animation>().Play();
						Chaijie();
						if (bushu > 0) {
							zd[part[bushu - 1]] = true;
						}

				}
			}
		}


		// Forward, sx[bushu] is the part just started. While any Animation on it or a parent
		// plays, it flashes and SuoDing blocks further steps. When the clip stops, the flashing
		// and Highlighter components are removed.
		if (!ChaiEndBool) {
			if (bushu > 0 && bushu <= part.Length) {
				if (sx[bushu].GetComponentInParent<Animation>().isPlaying) {
					if (!sx[bushu].GetComponent<FlashingController>()) {
						sx[bushu].AddComponent<FlashingController>();           // 让动画部件闪烁
					}
					SuoDing = false;
				}
				else {
					if (sx[bushu].GetComponent<FlashingController>()) {
						Destroy(sx[bushu].GetComponent<FlashingController>());
						Destroy(sx[bushu].GetComponent<HighlightingSystem.Highlighter>());
					}
					SuoDing = true;
				}
			} 
		}
		else {
			// Backward, the part just reversed is part[bushu], which is sx[bushu + 1].
			if (sx[bushu +1].GetComponentInParent<Animation>().isPlaying) {
				if (!sx[bushu + 1].GetComponent<FlashingController>()) {
					sx[bushu + 1].AddComponent<FlashingController>();           // 让动画部件闪烁
				}
				SuoDing = false;
			}
			else {
				if (sx[bushu + 1].GetComponent<FlashingController>()) {
					Destroy(sx[bushu + 1].GetComponent<FlashingController>());
					Destroy(sx[bushu + 1].GetComponent<HighlightingSystem.Highlighter>());
				}
				SuoDing = true;
			}
		}
		// After the final forward step finishes, StartButton reappears once.
		if (houbool&&bushu == part.Length && !sx[bushu].GetComponentInParent<Animation>().isPlaying) {
			StartButton.gameObject.SetActive(true);
			houbool = false;
		}
	}

	/// <summary>
	///  BuShuzt所有的 子级，有些子级没有添加奇怪的标签进去导致找不到标签。
	///  需要判断该物体是否有标签。
	/// </summary>
	public void buShuzt() {
		if (part.Length > 0) {
			// For example, this shows 2/5.
			buText.text = bushu + "/" + part.Length;         // 步数
		}


		// The last part's Canvas sets the label state for every direct child not tagged Part. That
		// part must have a child named Canvas.
		if (part[part.Length-1].transform.Find("Canvas").gameObject.activeInHierarchy) {
		

			foreach (Transform go in transform) {
				if (go.Find("Canvas")&&go.tag!="Part") {
					go.Find("Canvas").gameObject.SetActive(true);              // 文字标签
				}
			}
		}
		else {
			foreach (Transform go in transform) {
				if (go.Find("Canvas")&&go.tag!="Part") {
					go.Find("Canvas").gameObject.SetActive(false);              // 文字标签
				}
			}
		}
	}
	private void Chaijie() {
		// 文字显示；
		if (bushu == part.Length) {
			// Chaijie runs before the lock update, so SuoDing is still true when the last forward
			// step starts and the camera moves.
			if (sx[part.Length].GetComponentInParent<Animation>().isPlaying&&SuoDing) {
				//  UI和摄像机文字转换；
				Camera.main.transform.position = new Vector3(-0.2608159f, 1.917799f, -5.065126f);
				Camera.main.transform.localEulerAngles = new Vector3( -0.479f,0.165f , 0);
			} 

			ChaiAnTextBool.text = "开始安装";
		}
		if (ChaiEndBool) {
			if (bushu == 0) {
				StartButton.gameObject.SetActive(true);
				ChaiAnTextBool.text = "安装完成";
			}
		}
	}

	public void AnZhung() {
		// Acts only once every step has played. It clears all flags and unlocks only the last
		// part, so reassembly starts there.
		if (bushu == part.Length) {
			ChaiEndBool = true;
			foreach(GameObject ga in part) {
				zd[ga] = false;
			}
			zd[part[part.Length-1]] = true;
		}
	}
	/// <summary>
	/// 文本标签
	/// </summary>
	public void WenZhiBiaoQuan() {
		// Affects only the labels of parts below index bushu. BiaoQianBool keeps the others hidden
		// every frame.
		BiaoqianBool = !BiaoqianBool;
		for (int i = 0; i < bushu; i++) {
			if (part[i].transform.Find("Canvas")) {
				part[i].transform.Find("Canvas").gameObject.SetActive(BiaoqianBool);
			}
		}
	}
	/// <summary>
	///  标签 bool
	/// </summary>
	private void BiaoQianBool() {
		for (int i = part.Length - 1; i >= bushu; i--) {
			if (part[i].transform.Find("Canvas")) {
				part[i].transform.Find("Canvas").gameObject.SetActive(false);
			}
		}
	}
		

	public void StartBool() {
		print("111");
		playbool = true;
		StartButton.gameObject.SetActive(false);
	}
}
