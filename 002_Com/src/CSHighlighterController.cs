/*
 * Makes sure the object has a Highlighter during Awake. In Start it then makes the highlighter
 * flash between fully transparent red and opaque red.
 */
using UnityEngine;
using HighlightingSystem;

public class CSHighlighterController : MonoBehaviour
{
    protected Highlighter h;

    void Awake()
    {
        h = GetComponent<Highlighter>();
        if (h == null)
        {
            h = gameObject.AddComponent<Highlighter>();
        }
    }

    void Start()
    {

        h.FlashingOn(new Color(1.0f, 0f, 0f, 0f), new Color(1, 0f, 0, 1f), 3);
    }


}
