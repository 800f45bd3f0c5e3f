/*
 * Counts frames over windows of at least one second and shows their average rate in the lower
 * right corner.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour 
{
	private const float updateTime = 1.0f;
    private float frames;
    private float time;
    private string fps = string.Empty;
 
    void Update()
    {
        time += Time.deltaTime;
        if (time >= updateTime)
        {
            // For example, 61 frames over 1.02 seconds shows "FPS: 59.80".
            fps = "FPS: " + (frames / time).ToString("f2");
			time = 0;
			frames = 0;
        }
		frames++;
    }
	
    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width-100, Screen.height-45, 100, 20), fps);
    }

}
