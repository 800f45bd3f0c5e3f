/*
 * Plays a VideoClip with its audio routed to this object's AudioSource, and links two sliders and
 * two button images to it. Each enable restarts playback. Update shows progress on whichever of
 * sli[0] and sli[1] is active. While huadongtiao has flagged a drag, Update waits for the mouse
 * release and then seeks to the slider's value.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
public class PlayVideoOnUGUIdnati : MonoBehaviour
{

    private VideoPlayer videoPlayer;
    public Image[] pl;
    public Sprite[] sp;
    public Slider[] sli;
    private bool huabool;
    public void Start()
    {

    }
    private float m_time;
    private bool bofang = true;
    void OnEnable()
    {
        videoPlayer = GetComponent<VideoPlayer>();
        videoPlayer.playOnAwake = false;
        videoPlayer.source = VideoSource.VideoClip;
        videoPlayer.SetTargetAudioSource(0, GetComponent<AudioSource>());
        videoPlayer.EnableAudioTrack(0, true);
        videoPlayer.IsAudioTrackEnabled(0);
        videoPlayer.Play();
        if (!bofang)
        {
            // Re-enabled after a pause: the video plays again, so bofang and the icons follow.
            play();
        }
        Debug.Log(videoPlayer.frameCount);
        Debug.Log(videoPlayer.frameRate);
        Debug.Log(m_time);

    }
    private void Update()
    {
        // Length in seconds: for example, 750 frames at 25 fps gives 30.
        m_time = (float)videoPlayer.frameCount / videoPlayer.frameRate;
        if (Input.GetMouseButtonUp(0))
        {
            if (huabool)
            {
                if (sli[0].gameObject.activeInHierarchy)
                {
                    // Seeking happens only on release. A value of 0.5 on a 30-second clip jumps to
                    // 15 s.
                    videoPlayer.time = sli[0].value * m_time;
                }
                else
                {
                    videoPlayer.time = sli[1].value * m_time;
                }
            }
            huabool = false;
        }
        // While a drag is flagged, the slider is left alone so playback does not move the handle
        // under the pointer.
        if (!huabool)
        {
            if (sli[0].gameObject.activeInHierarchy)
            {
                sli[0].value = (float)(videoPlayer.time / m_time);
                Debug.Log(sli[0].value);
                Debug.Log(m_time);
            }
            else
            {
                sli[1].value = (float)(videoPlayer.time / m_time);
            }
        }
    }
    public void play()
    {
        bofang = !bofang;
        if (bofang)
        {
            videoPlayer.Play();
            // Both images get the same sprite: sp[0] while playing, sp[1] while paused.
            pl[0].GetComponent<Image>().sprite = sp[0];
            pl[1].GetComponent<Image>().sprite = sp[0];
        }
        else
        {
            videoPlayer.Pause();
            pl[0].GetComponent<Image>().sprite = sp[1];
            pl[1].GetComponent<Image>().sprite = sp[1];
        }
    }
    public void qianjin()
    {
        // Near either end the step is skipped, not clamped: at 29 s of 30, forward does nothing.
        if (videoPlayer.time + 2 <= m_time)
        {
            videoPlayer.time += 2.0f;
        }
    }
    public void houtui()
    {
        if (videoPlayer.time - 2 >= 0)
        {
            videoPlayer.time -= 2.0f;
        }
    }
    public void huadongtiao()
    {
        huabool = true;
    }
}
