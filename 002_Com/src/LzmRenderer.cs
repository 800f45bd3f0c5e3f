/*
 * Switches the materials of every Renderer under this object, except ones named Plane001. It swaps
 * between the shared array ma and each object's original materials saved by MaterColor. When
 * shaderbool is true the originals are shown. ShaderMa toggles it, and OnDisable restores the
 * originals and resets it.
 */
using UnityEngine;
using Com.GalneRel.prisator;
using UnityEngine.UI;

public class LzmRenderer : MonoBehaviour {
	public Material[] ma;
	GameObject ga;
	Transform[] gas;
	public Button shaderbutton;
	public Button tishibutton;
	private bool shaderbool = true;
	// Use this for initialization
	void Start () {
		ga = gameObject;
		tishibutton.onClick.AddListener(TiShiShader);
		// The list includes this object and is taken once, so children added later are not
		// switched.
		gas = ga.GetComponentsInChildren<Transform> ();
		shaderbutton.onClick.AddListener(ShaderMa);
		if (OrderName.Instance && !shaderbool) {
			foreach (Transform go in gas) {
				if (go.name != "Plane001" && go.GetComponent<Renderer>() && go.GetComponent<MaterColor>()) {
					go.GetComponent<Renderer>().materials  = go.GetComponent<MaterColor>().mat ;
				}
			}
		}
	}
	private void OnDisable() {
		shaderbool = true;
		foreach (Transform go in gas){
			if (go.name != "Plane001" && go.GetComponent<Renderer>()&&go.GetComponent<MaterColor>()) {
				go.GetComponent<Renderer>().materials = go.GetComponent<MaterColor>().mat ;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void TiShiShader() {
		if (!shaderbool&&OrderName.Instance) {
			// Works on the descendants of OrderName.Instance.XybLing, not the cached list. It acts
			// only while ma is applied.
			Transform [] aT =OrderName.Instance.XybLing.GetComponentsInChildren <Transform >();
			foreach (Transform go in aT) {
				if (go.name != "Plane001" && go.GetComponent<Renderer>() && go.GetComponent <MaterColor >()) {
					go.GetComponent<Renderer>().materials = go.GetComponent<MaterColor >().mat ;
				}
			}
		}
	}
	public void playdonghua() {
		// Applies ma without changing shaderbool, so the next ShaderMa call sets the flag false
		// and applies ma again.
		foreach (Transform go in gas) {
			if (go.name != "Plane001" && go.GetComponent<Renderer>()) {
				go.GetComponent<Renderer>().materials = ma;
			}
		}
	}
	public void ShaderMa() {
		shaderbool = !shaderbool;
		if (shaderbool) {
			foreach (Transform go in gas) {
				if (go.name != "Plane001" && go.GetComponent<Renderer>() && go.GetComponent<MaterColor>()) {
					go.GetComponent<Renderer>().materials = go.GetComponent<MaterColor>().mat;
				}
			}
		}
		else {
			foreach (Transform go in gas) {
				if (go.name != "Plane001" && go.GetComponent<Renderer>()) {
					go.GetComponent<Renderer>().materials = ma;
				}
			}
		}
	}
}
