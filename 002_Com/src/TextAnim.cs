/*
 * Animates the Image on this object by stepping through sprites each time more than 0.2 seconds
 * build up, looping back to the first frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnim : MonoBehaviour {
    private int point;
    public Sprite[] sprites;
    private Sprite sp;
    private float timer = 0;
	// Use this for initialization
	void Start () {
        sp = transform.GetComponent<Image>().sprite;

    }

    private void OnEnable()
    {
     
    }

    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;
        if(timer >0.2f)
        {
            timer = 0;
            point++;
            // point only grows; with 4 sprites, point 5 shows sprites[1].
            transform.GetComponent<Image>().sprite = sprites[point%sprites.Length];
        }

	}
}
