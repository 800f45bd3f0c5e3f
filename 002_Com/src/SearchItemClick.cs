/*
 * When clicked, a search-result button raises "SearchOkName" with its own object name, which
 * MainUI uses to fill its query input.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchItemClick : MonoBehaviour {

    // Use this for initialization
    void Start () {
        transform.GetComponent<Button>().onClick.AddListener(() => {
            GlobalEvent.DispatchEvent("SearchOkName", transform.name);
        });
	}
}
