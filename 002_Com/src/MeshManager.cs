/*
 * On Awake, gives every MeshMethod under itemsParent the shared shadowMat, has each one build its
 * shadow copy, and hides those copies.
 */
using UnityEngine;

public class MeshManager : MonoBehaviour {

    public Material shadowMat;
    MeshMethod[] _items;
    public Transform itemsParent;

    void Awake()
    {
        _items = itemsParent.GetComponentsInChildren<MeshMethod>();

        foreach (MeshMethod item in _items)
        {
            item.material = shadowMat;
            item.CreateShadow();
            item.shadow.gameObject.SetActive(false);
        }

        
    }

}
