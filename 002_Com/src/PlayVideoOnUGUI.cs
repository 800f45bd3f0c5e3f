/*
 * Drives the VideoPlayer on this object from UI calls: play switches between playing and paused
 * and swaps the button sprite, qianjin and houtui jump by 2 s, and Update shows progress on the
 * slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PlayVideoOnUGUI : MonoBehaviour
{
    private VideoPlayer videoPlayer;
    private RawImage rawImage;
    public Image pl;
    public Sprite[] sp;
  public Slider sli;
    /// <summary>
    /// Starts true, so the first play call pauses.
    /// </summary>
    bool bofang=true;
    void Start()
    {
        videoPlayer = GetComponent<VideoPlayer>();
        rawImage = GetComponent<RawImage>();
     
        
    }

    public void play()
    {
        bofang = !bofang;

        if (bofang)
        {
            videoPlayer.Play();
            pl.GetComponent<Image>().sprite = sp[0];

        }
        else
        {
            videoPlayer.Pause();
            pl.GetComponent<Image>().sprite = sp[1];
        }
    }
    public void qianjin()
    {
        // A jump that would go past the clip's end, or below zero in houtui, is skipped, not
        // clamped.
        if (videoPlayer.time + 2 <= videoPlayer.clip.length)
        {
            videoPlayer.time = videoPlayer.time + 2;
        }
    }
    public void houtui()
    {
        if (videoPlayer.time - 2 >= 0)
        {
            videoPlayer.time = videoPlayer.time - 2;
        }
    }
    void Update()
    {
        // The time is cut to whole seconds first: 7.8 s of a 20 s clip gives 7 / 20 = 0.35.
        sli.value = (float)(((int)videoPlayer.time) / (videoPlayer.clip.length));
    }


}
