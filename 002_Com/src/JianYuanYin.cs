using UnityEngine;

public class JianYuanYin : MonoBehaviour {
    public GameObject tishi;
    public static bool playtishi;
    // Use this for initialization
    void Start () {
        playtishi = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Controller (right)" && playtishi==true)
        {
        }
        

    }
    /// <summary>
    /// A click shows the prompt and clears playtishi. Nothing here sets it true.
    /// </summary>
    void OnMouseDown()
    {
        tishi.SetActive(true);
        playtishi = false;
    }
}
