using System;
using UnityEngine;

namespace Com.GalneRel.prisator {
	/// <summary>
	/// 部件标记：LzmWuTi 只显示其中与所选名字相同的一个。
	/// </summary>
	public class OrderName : MonoBehaviour {
		public static OrderName Instance;                           // 最后唤醒的部件
		public static Action _tishiBtnCallBack;                     // 提示按钮按下时的回调
		public GameObject XybLing;                                  // 下一步零件，提示时显示原材质
		void Awake () {
			Instance = this;
		}
	}
}
