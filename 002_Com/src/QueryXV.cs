/*
 * Moves cam to the scene object whose name matches the upper-cased InputField text, placing it 1.5
 * below that object and 0.5 further along z. An unknown name changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class QueryXV : MonoBehaviour {

public GameObject cam;
    private float x;
    private float y;
    private float z;
    // Use this for initialization
    void Start()
    {
      

    }
    public void FindXV()
    {
        End(transform.GetComponent<InputField>().text.ToUpper());
    }
    public void End(string ing)
    {
        if (GameObject.Find(ing) != null)
        {
            x = GameObject.Find(ing).gameObject.transform.position.x;
            y = GameObject.Find(ing).gameObject.transform.position.y;
            z = GameObject.Find(ing).gameObject.transform.position.z;

		// Clamping y to 1.5 keeps the camera at height 0 or above; an object at y 1.0 puts the
		// camera at y 0.
		if(y<1.5f){
			y=1.5f;
		}

            cam.transform.position = new Vector3(x, y - 1.5f, z + 0.5f);
        }
    }
}
