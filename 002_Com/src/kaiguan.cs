/*
 * A click turns on the child Spotlight and hides dengobj; Update copies the spotlight's active
 * state into dengguang each frame.
 */
using UnityEngine;

public class kaiguan : MonoBehaviour {
    public bool isSelsect;
    public bool dengguang;

    public GameObject dengobj;

	// Update is called once per frame
	void Update () {
        if (transform.Find("Spotlight").gameObject.activeInHierarchy)
        {
            dengguang = true;
        }
        else
        {
            dengguang = false;
        }
	}

    public void annui()
    {
        // transform.Find needs a direct child named Spotlight; nothing here turns it off again.
        transform.Find("Spotlight").gameObject.SetActive(true);
        dengobj.SetActive(false);


    }

    void OnMouseDown()
    {
        annui();
    }
}
