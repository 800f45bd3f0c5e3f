/*
 * Button handlers that open and close the menu panels. In YanShiScene they pause or resume
 * DemoAnim through Chaiting. In TimeScene they pause or resume the countdown through the static
 * LzmTimeJS.sjsdbool. OnDisable closes every panel and resets both overlay toggles.
 */
using UnityEngine;
using Com.GalneRel.prisator;
using UnityEngine.SceneManagement;

public class LZMIntUIcat : MonoBehaviour {

	public GameObject caidan;               //菜单
	public GameObject Chaique;              //拆卸确定
	public GameObject tuichujiemian;        //退出界面
	public GameObject Jingame;              //景观
	public GameObject bangzhuui;            //帮助
	public GameObject tituiui;              //题目退出
	public GameObject shijian;              //时间
	public GameObject [] sp;                //  0 是半透明界面 1 是标签界面
	public GameObject dantixinxi;           // 题目退出的弹出界面

	private bool bochai;  // 拆
	private bool boti;   //题目退出
	private bool boquan;  // 菜单  
	private bool botou;   // 半透明
	private bool bobiao;  // 标签

	/// <summary>
	/// Requires sp to hold at least two entries and a direct child with the given name, or this
	/// throws.
	/// </summary>
	void OnDisable() {
        botou = false;
		bobiao = false;
		sp[0].SetActive(false);
		sp[1].SetActive(false);
		caidan.SetActive(false);
		Chaique.SetActive(false);
		tuichujiemian.SetActive(false);
		bangzhuui.SetActive(false);
		transform.Find("开始安装").gameObject.SetActive(false);
	}
	// Use this for initialization
	void Start () {
		if (shijian) {
			shijian.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 菜单界面
	public void CaiDan () {
        if (SceneManager.GetActiveScene().name == "YanShiScene") {
            DemoAnim.Instance.Chaiting = false;
        }
        caidan.SetActive (true);
		Timetz();
	}
	// 继续界面
	public void JiXu() {
        if (SceneManager.GetActiveScene().name == "YanShiScene") {
            DemoAnim.Instance.Chaiting = true;
        }
        caidan.SetActive (false);
		Timeks();
	}
	// 重新开始
	public void Cxks() {
        if (SceneManager.GetActiveScene().name == "YanShiScene") {
            DemoAnim.Instance.Chaiting = true;
        }
        Timeks();
        // LoadScene takes effect on the next frame, so the line below still runs on this one.
        SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		caidan.SetActive (false);

	}
	// 帮助界面；
	public void BangZhu() {
		caidan.SetActive(false);
		bangzhuui.SetActive(true);
	}

	public void BangQue() {
		caidan.SetActive (true);
		bangzhuui.SetActive (false);
	}

	// 退出界面；
	public void Tuichujm() {
		tuichujiemian.SetActive(true);
		caidan.SetActive (false);
	}

	//弹出退出界面；
	public void TiuChu() {
		dantixinxi.SetActive (true);
		// Deactivating the parent also deactivates this object, which runs OnDisable and resets
		// the panels.
		transform.parent.gameObject.SetActive(false);
	}
	//退出取消；
	public void Tuichuquxiao() {
		tuichujiemian.SetActive (false);
		caidan.SetActive (true);
	}
	// 拆解
	public void chaijiequeding() {
        if (SceneManager.GetActiveScene().name == "YanShiScene") {
            // Starts reassembly only when every part is taken apart. Before that, AnZhung does
            // nothing.
            DemoAnim.Instance.AnZhung();
        }
        Chaique.SetActive(false);
	}

	// 时间在演示界面暂停
	public void Timetz() {
		if (SceneManager.GetActiveScene().name == "TimeScene") {
			LzmTimeJS.sjsdbool = false;
		}
	}
	public void Timeks() {
		if (SceneManager.GetActiveScene().name == "TimeScene") {
			LzmTimeJS.sjsdbool = true;
		}
	}
	// 题目退出
	public void TiTui() {
		tituiui.SetActive(false);
	}
	// 半透明
	public void bantouming() {
		// Each call flips the overlay. OnDisable forces both toggles back off.
		botou = !botou;
		sp[0].SetActive(botou);
	}
	// 标签
	public void biaoqian() {
		bobiao = !bobiao;
		sp[1].SetActive(bobiao);
	}
}
