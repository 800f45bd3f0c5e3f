/*
 * On each enable, hides every direct child that has an OrderName component. Then, if
 * XuznZheLei.monomerName is non-empty and Transform.Find locates it, shows that child and writes
 * the name to MingText. Children without OrderName keep their state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.GalneRel.prisator {
	///<summary>
	/// 这是第二批物体的脚本，
	///这一部分的部件非常多，所以这个脚本独立出来了。
	/// </summary>
	public class LzmWuTi : MonoBehaviour {
		public Text MingText;                                       // MingText 部件名称脚本
		void OnEnable () {
			// 将列表内所有的子物体关闭
			for (int i = 0; i < transform.childCount; i++) {
				if (transform.GetChild (i).GetComponent<OrderName> ()) {
					transform.GetChild (i).gameObject.SetActive (false);
				}
			}
			// 打开名字数组存储的物体名
			if (XuznZheLei.monomerName != string.Empty&&transform.Find(XuznZheLei.monomerName)) {
				transform.Find(XuznZheLei.monomerName).gameObject.SetActive(true);
				MingText.text = XuznZheLei.monomerName;
			}
		}
		void OnDisable() {
		}
		void Start () {
		}

	}
}
