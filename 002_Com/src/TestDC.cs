/*
 * Exposes three public Transform fields; its Start, Update and OnDestroy bodies are empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestDC : MonoBehaviour {
    public Transform diceng;
    public Transform zuanotu;
    public Transform guandao;


    void Start () {
		
	}
	void Update () {
		
	}
    private void OnDestroy()
    {
        
    }


}
