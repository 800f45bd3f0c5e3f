using System;
using UnityEngine;

namespace Com.GalneRel.prisator
{
	/// <summary>
	/// 第二批物体：XybLing是部件的根物体，_tishiBtnCallBack是提示按钮的回调
	/// </summary>
	public class OrderName : MonoBehaviour
	{
		public static OrderName Instance;
		public static Action _tishiBtnCallBack;
		public GameObject XybLing;

		void Awake()
		{
			Instance = this;
		}
	}
}
