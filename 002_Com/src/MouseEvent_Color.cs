/*
 * Highlights the clicked object. On a click not over UI, it resets every MouseEvent_Color object
 * in the scene, with its descendants, to its stored base color. It then brightens the clicked
 * object and its descendants.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseEvent_Color : MonoBehaviour {
	[HideInInspector]
	public Color CubeColor;
	Transform[] gas;
	// Use this for initialization
	void Start () {
		gas=GetComponentsInChildren<Transform > ();
       
		// The base color comes from this Renderer, or else from the first child's. Otherwise it
		// keeps the default.
		if (GetComponent<Renderer >()) {
			CubeColor = GetComponent<Renderer > ().material.color;
		}
		else if (transform.childCount > 0 && transform.GetChild (0).GetComponent<Renderer > () != null) {
			CubeColor = transform.GetChild (0).GetComponent<Renderer > ().material.color;
		}
	}
	private void OnMouseDown() {
		// 判断鼠标是否在UI界面上
		if (EventSystem.current.IsPointerOverGameObject()) { 

			return;
		}
        // 第二批，遍历对象顺序疯了查找到父物体。
        MouseEvent_Color[] metc = GameObject.FindObjectsOfType<MouseEvent_Color>();
        for (int i = 0; i < metc.Length; i++) {
            //  当父物体有 Renderer 组件时；
            if (metc[i].GetComponent<Renderer>()) {
                metc[i].transform.GetComponent<Renderer>().material.color = metc[i].GetComponent<MouseEvent_Color>().CubeColor;         //  将颜色赋给父物体的Renderer颜色
            }

            foreach (Transform go in metc[i].gas) {                                                                               //  遍历父物体所有的子物体.每一个 Transform 分别是父物体的每个子物体。
                // 子物体有 Renderer 组件时；
                if (go.GetComponent<Renderer>()) {
                    go.GetComponent<Renderer>().material.color = metc[i].GetComponent<MouseEvent_Color>().CubeColor;                //  把父物体的颜色赋给子物体的颜色。
                }
                //  子物体有 MaterColor 组件时恢复其原材质颜色
                if (go.GetComponent<Renderer>() && go.GetComponent<MaterColor>()) {
                    go.GetComponent<Renderer>().material.color = go.GetComponent<MaterColor>().mat[0].color;
                }
            }
        }
        foreach (Transform go in gas) {
			if (GetComponent<Renderer > ()) {
				// Adding is not clamped; for example, red 0.5 becomes 0.8. The three-argument
				// Color has alpha 1, so alpha also rises by 1.
				GetComponent<Renderer >().material.color = CubeColor+new Color(0.3f,0.3f,0.3f );
			}
			if (go.GetComponent<Renderer > ()) {
				go.GetComponent<Renderer > ().material.color = CubeColor+new Color(0.3f,0.3f,0.3f );;
			}
		}
	}
}
