/*
 * Moves a minimap marker to follow the object named Play, scaling its scene x/z position into the
 * parent panel's local x/y.
 */
using UnityEngine;
using UnityEngine.UI;

public class MipMapMove : MonoBehaviour
{
    private GameObject virtulTarget;
    public Image signImage;
    public float minMapHeight = 504;
    public float minMapWight = 570;
    private float sceneWight = 190;
    private float sceneHeight = 168;
    void Awake()
    {
        virtulTarget = new GameObject();
        virtulTarget.transform.position = Vector3.zero;

        minMapHeight = transform.parent.GetComponent<RectTransform>().rect.height * 0.9f;
        minMapWight = transform.parent.GetComponent<RectTransform>().rect.width * 0.9f;

        // Awake overwrites the inspector values, and the scene size is one fifth of the map size,
        // so a scene offset maps to five UI units.
        sceneWight = minMapWight / 5;
        sceneHeight = minMapHeight / 5;
    }

    void Update()
    {
        if (GameObject.Find("Play") != null)
        {
            virtulTarget.transform.position = GameObject.Find("Play").transform.position;
            // virtulTarget has no parent, so its localPosition equals the player's world position;
            // x = 10 becomes 10 / (W/5) * W = 50.
            transform.localPosition = new Vector3(virtulTarget.transform.localPosition.x / sceneWight * minMapWight, virtulTarget.transform.localPosition.z / sceneHeight * minMapHeight, 0);
        }
    }
}
