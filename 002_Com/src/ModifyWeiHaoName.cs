using UnityEngine;

public class ModifyWeiHaoName : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// 重置方法
    /// </summary>
    void Reset() {
        // Runs when the component is added or reset in the editor; a child of "V101" named with
        // "famenweihao" becomes "V101WeiHao".
        for (int i = 0; i < this.transform.childCount; i++) {
            if (this.transform.GetChild(i).name.Contains("famenweihao")) {
                this.transform.GetChild(i).name = this.transform.name + "WeiHao";
            }
        }
    }
}
