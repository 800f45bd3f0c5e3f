/*
 * When clicked, the button searches for the equipment named by its parent object.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class SearchEquipItemClick : MonoBehaviour {

    // Use this for initialization
    void Start () {
        transform.GetComponent<Button>().onClick.AddListener(() => {
            FindController.Instance.SearchFaMen(transform.parent.name);
        });
	}
}
