using UnityEngine;

public class MaterColor : MonoBehaviour {
    [HideInInspector]
	public Material[] mat;              // Material Mat材质；
	// Use this for initialization
	void Start () {
		// .materials returns this renderer's own instances. They are recorded at Start so later
		// swaps to ma can be undone.
		mat = GetComponent<Renderer > ().materials;
	}
}
